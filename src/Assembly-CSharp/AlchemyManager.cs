using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LTexts;
using System.Linq;

public class AlchemyManager : MonoBehaviour {

	public readonly float tickPeriod = 5f;
	/// <summary>
	/// Starts near tickPeriod so the first vat update comes about 0.58s after unlocking instead of
	/// a full 5s. longTickTime likewise starts at 5, so the first scheduled bonus refresh comes 55s
	/// in.
	/// </summary>
	private float tickTime = 4.42f;
	private float shortTickTime;
	public readonly float shortTickPeriod = .07f;
	public readonly float longTickPeriod = 60f;
	private float longTickTime = 5f;

	public GameManager GM;

	[Header ("XP Bar")]
	public GameFeature alchemyFeature;
	public Party alchemyParty;
	public BuildingUpgrade alchConvertSpeedUpgrade;
	public BuildingUpgrade alchConvertCostUpgrade;
	public Slider alchemyXpBar;
	public TMP_Text alchemyXpText;
	public TextMeshProUGUI alchemyLeveltext;
	public Image alchemyXpImage;
	public TextMeshProUGUI workerText;
	public TMP_Text alchemistChatText;
	public TextMeshProUGUI maxVatSizeText;

	[Header ("Overlay Panel")]
	public bool overlayOpen = false;
	public Transform featureOverlayPanel;
	public TMP_Text activityNumHeroesText;
	public TMP_Text activityHeroesEffectText;
	public TMP_Text alchemyBonusesText;

	[Header ("Exchange Rate Box")]
	public TMP_Text transmuteExchangeRateUpText;
	public TMP_Text transmuteExchangeRateDownText;
	public TMP_Text transmogrifyExchangeRateUpText;
	public TMP_Text transmogrifyExchangeRateDownText;

	[Header ("Alchemizers")]
	public Transform alchemizerContainer;
	public AlchemizerSlot[] alchemizerSlot;

	[Header ("Selected Resources")]
	public AlchemyMode alchemyMode = AlchemyMode.none;
	public ResourceType selectedResToLoad;
	public ResourceType selectedResOut;
	public ConversionData currentConversionData;
	public AlchemyVat selectedVat;

	[Header ("Selected Resources Box")]
	public Transform selectResUiBox;
	public Button transmuteButton;
	public Button transmogrifyButton;
	public Button redoLastButton;
	public Image redoLastFromRes;
	public Image redoLastToRes;
	public Transform resLoadTypesBox;
	public ToggleGroup resLoadToggleGroup;
	public Transform resLoadActualBox;
	public TMP_Text currentAmountText;
	public Transform resLoadToggleContainer;
	public AlchResSelectToggle[] resLoadToggles;
	public double enteredValue = 0;
	public TMP_InputField resLoadInputText;
	public ToggleGroup resConvertToToggleGroup;
	public Transform resConvertToBox;
	public Transform resConertToToggleContainer;
	public AlchResSelectToggle[] resConvertToToggles;
	public Transform finalStepsBox;
	public CostBoxSimple convertCostBox;
	public Button startConversionButton;
	public TextMeshProUGUI expectedOutputText;

	[Header ("Resources Converstion Box")]
	public Transform resourcesConversionPanel;
	public Transform resourcesConsumedBox;
	public InventorySlot[] resourcesConsumed;
	public Transform resourcesCreatedBox;
	public InventorySlot[] resourcesCreated;
	public TextMeshProUGUI totalResConsumed;
	public TextMeshProUGUI totalResCreated;
	

	[Header ("Global Mod Holders")]
	public double currentTransmuteExchangeUp;
	public double currentTransmuteExchangeDown;
	public double currentTransmogrifyExchangeUp;
	public double currentTransmogrifyExchangeDown;
	public double currentTransmuteSpeed;
	public double currentTransmogrifySpeed;
	public double currentTransmuteCost;
	public double currentTransmogrifyCost;
	public double currentMaxVatSize;
	public int idleVats = 0;

	[Header("Preloaded Images")]
	public Sprite questionMark;

	public readonly double[] baseAlchemyExchRate = new double[]{3, 3, 3, 3};

	public ResourceBasicType selectedBasicType = ResourceBasicType.wood;

	public double passiveBonus = 1d;


	void Awake(){
		// GetComponentsInChildren without includeInactive only returns active objects. Slot and
		// toggle objects must be active when Awake runs, or they are missing from these arrays for
		// good.
		alchemizerSlot = alchemizerContainer.GetComponentsInChildren<AlchemizerSlot> ();
		resLoadToggles = resLoadToggleContainer.GetComponentsInChildren<AlchResSelectToggle> ();
		resConvertToToggles = resConertToToggleContainer.GetComponentsInChildren<AlchResSelectToggle> ();
		resourcesConsumed = resourcesConsumedBox.GetComponentsInChildren<InventorySlot> ();
		resourcesCreated = resourcesCreatedBox.GetComponentsInChildren<InventorySlot> ();

	}

	//This function is called by the GameManager's SetUpGame() function
	public void SetupOnStartup(){
		alchemyFeature = GM.player.GetFeature(Feature.alchemy);
		alchemyParty = GM.heroMgr.GetParty(Activities.alchemy);
		alchConvertSpeedUpgrade = GM.player.fortress.GetBuilding(51).GetBuildingUpgrade(1);
		alchConvertCostUpgrade = GM.player.fortress.GetBuilding(51).GetBuildingUpgrade(2);

		UpdateBonuses ();
		ResetResSelectionBox ();
		// Vats fill the slots in list order, so the player may not own more vats than there are
		// slots. Unused slots get a null vat so UpdateVats and AdjustWorkers skip them.
		int slots = 0;
		foreach (AlchemyVat av in GM.player.alchemist.alchemyVats) {
			alchemizerSlot [slots].gameObject.SetActive (true);
			alchemizerSlot [slots].LoadVat (av);
			slots++;
		}
		for (; slots < alchemizerSlot.Length; slots++) {
			alchemizerSlot [slots].alchemyVat = null;
			alchemizerSlot [slots].gameObject.SetActive (false);
		}

		UpdateFeatureXpBar ();
		CustomFunctions.HideObject(selectResUiBox.gameObject, 0.0f, GM.player.settings.IsEnabled(SettingType.leanTween));
		expectedOutputText.text = "";
		// Passing 0 refreshes the worker text and bonuses without changing the count or touching
		// the vats.
		AdjustWorkers (0);
		// Zero XP is gained; this only refreshes the XP bar.
		GainAlchemyXP (0, 0);
		resLoadInputText.SetTextWithoutNotify ("0");
		alchemistChatText.text = "Welcome to my shop!  I can turn resources into other resources over time for a small fee.  Just click a vat to get started.\n\nI gain XP when I convert resources and gaining levels makes conversion a little cheaper and faster.";
	}

	void Update () {
		// Until unlocked, none of the timers advance, so nothing happens early on unlock.
		if (!alchemyFeature.unlocked) {
			return;
		}

		// Timers freeze while the game is paused, but the period checks still run.
		if (GM.gameIsRunning) {
			tickTime += Time.deltaTime;
			shortTickTime += Time.deltaTime;
			longTickTime += Time.deltaTime;
		}

		if (longTickTime >= longTickPeriod) {
			UpdateBonuses ();
			longTickTime = 0;
		}
		if (tickTime >= tickPeriod) {
			// Passes the real accumulated time rather than tickPeriod, because a frame can
			// overshoot the period (e.g. 5.03s). The overshoot is handed to the vats, so resetting
			// to 0 afterwards loses no conversion time.
			UpdateVats (tickTime);
			UpdateFeatureXpBar();
			tickTime = 0;
		}		
		// The pulse only runs while the marketplace tab is shown.
		if (shortTickTime >= shortTickPeriod) {
			shortTickTime = 0;
			if (GM.currentTab == GM.marketplaceGroup) {
				foreach (AlchemizerSlot slot in alchemizerSlot) {
					slot.ColorPulse ();
				}
			}
		}
	}

	/// <summary>
	/// Only 1 and -1 change the count; any other value just refreshes text and bonuses. A worker is
	/// added only if one is free, and the count never goes below zero.
	/// </summary>
	public void AdjustWorkers(int amount){
		if (amount == 1) {
			if (GM.player.fortress.GetAvailableWorkers (GM) > 0) {
				alchemyFeature.assignedWorkers++;
			}
		} else if (amount == -1) {
			if (alchemyFeature.assignedWorkers > 0) {
				alchemyFeature.assignedWorkers--;
			}
		}
		workerText.text = alchemyFeature.assignedWorkers.ToString ("n0");
		UpdateBonuses ();
		if (amount != 0) {
			// Every loaded vat regenerates its conversion data so the new worker bonus applies to
			// conversions already running.
			foreach (AlchemizerSlot slot in alchemizerSlot) {
				if (slot.alchemyVat != null) {
					slot.alchemyVat.GenerateConversionData (GM);
					slot.UpdateVat (0);
				}
			}
		}
		GM.headerMgr.UpdateWorkerHeaderText ();
		// Same building id as the upgrades fetched in SetupOnStartup.
		GM.fortressMgr.GetBuildingSlot (51).UpdateWorkers ();
	}

	//allows different actions to occur for the buttons that adjust the value the player has entered
	public void ChangeAmountToLoadButton(int button){
		//get the number the player has typed in and convert it to a double
		if (resLoadInputText.text == "") {
			enteredValue = 0;
		} else if (!double.TryParse (resLoadInputText.text, out enteredValue))
			enteredValue = 0;

		//this is how much of the stuff the player has available
		double resAmountAvail = GM.player.GetResource (selectedResToLoad).amount;
		//button--a value of 0 just limits the entered value, 1 adds one, 10 multiplies it by 10, 99 sets it to the maximum
		if (button == 0) {
			//if the entered value is > the max vat size then we need to set it to the max vat size
			if (enteredValue > currentMaxVatSize) {
				enteredValue = currentMaxVatSize;
			}
			//if the entered value is > amount the player actually has, set it to the amount the player actally has
			if (enteredValue > resAmountAvail) {
				enteredValue = resAmountAvail;
			}
		} else if (button == 1) {
			//if adding 1 would be greater than the max vat size then we need to set it to the max vat size
			if (enteredValue + 1 > currentMaxVatSize)
				enteredValue = currentMaxVatSize;
			//if the incremented value would be > amount the player actually has, set it to the amount the player actally has
			else if (enteredValue + 1 > resAmountAvail)
				enteredValue = resAmountAvail;
			//otherwise just increment by 1
			else
				enteredValue += 1;
		} else if (button == 10) {
			// For example, with 50 entered, 300 held and a vat size of 5000, the potential is 500.
			// That is over the holdings but within the vat, so the result is 300.
			double potentialValue = enteredValue;
			//if they entered 0 then just set the entered value to 10
			if (enteredValue == 0)
				potentialValue = 10;
			//otherwise multiply the entered value by 10 to get the new potential value
			else
				potentialValue *= 10;
			//initialize 3 bool variables
			bool potentialLessMax = false;
			bool potentialLessOrEqualCurrent = false;
			bool currentLessMax = false;
			//see if the potential value is not above the amount the player has
			if (resAmountAvail >= potentialValue)
				potentialLessOrEqualCurrent = true;
			//see if the potential value is not above the max vat capacity
			if (currentMaxVatSize >= potentialValue)
				potentialLessMax = true;
			//see if the max vat capacity is not above the amount the player has
			if (resAmountAvail >= currentMaxVatSize)
				currentLessMax = true;

			//If the max is higher than the potential AND the entered amount is higher than the potential 
			if (potentialLessOrEqualCurrent && potentialLessMax)
				enteredValue = potentialValue;
			//If the max is less than the potential AND the entered amount is greater than the potential
			else if (potentialLessOrEqualCurrent && !potentialLessMax)
				enteredValue = currentMaxVatSize;
			//If the max is higher than the potential AND the entered amount is less than the potential
			else if (!potentialLessOrEqualCurrent && potentialLessMax)
				enteredValue = resAmountAvail;
			//If the max is less than the entered amount AND the entered amount is less than the potential
			else if (currentLessMax)
				enteredValue = currentMaxVatSize;
			//If the entered amount is less than the max AND the entered amount is less than the potential
			else
				enteredValue = resAmountAvail;
		} else if (button == 99) {
			//This is a request to set the entered number to the maximum amount possible
			if (resAmountAvail > currentMaxVatSize)
				enteredValue = currentMaxVatSize;
			else
				enteredValue = resAmountAvail;
		}

		//show the value on the input text
		resLoadInputText.SetTextWithoutNotify (enteredValue.ToString ("n0"));
		//show the output resource box only if there is something to load
		if (enteredValue > 0)
			ShowOutputResourceSelectionBox ();
		else
			resConvertToBox.gameObject.SetActive (false);

		//now to calculate how much will be created and what time it will take
		//but we only have to do this if the selected resource to create is something besides NONE
		if (selectedResOut != ResourceType.none){
			// The cost and output can only be computed once a target resource has been chosen.
			UpdateCostAndOutput();
		} 
	}

	/// <summary>
	/// For example, 1000 converted into tier 2 at level 4 gives (1000/2)*3/5 = 300 XP.
	/// </summary>
	public void GainAlchemyXP(double amoutConverted, int targetTier){
		//the xp gained is based on the amount converted and the target tier, and shrinks as the level rises
		alchemyFeature.GainXP ((amoutConverted / 2) * (targetTier + 1) / (alchemyFeature.level + 1), GM, GM.heroMgr.GetParty (Activities.alchemy));
		UpdateFeatureXpBar ();
	}

	public double GetBaseAlchemyExchangeRate(int which){
		// which must be 0 to 3; any other value throws.
		return baseAlchemyExchRate [which];		
	}

	//This function is just my attempt to be organized in the code... this lets me shut off the converted materials box
	public void HideResourcesPanel() {
		CustomFunctions.HideObject(resourcesConversionPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
	}

	public void RedoLastConversion() {
		ResourceType lastResLoad = GM.player.alchemist.previousContents.type;
		ResourceType lastResOut = GM.player.alchemist.previousTarget;
		double amount = GM.player.alchemist.previousContents.amount;
		
		// Built only to learn whether the last conversion was a transmute or a transmogrify. This
		// assumes previousContents is set, which holds because the redo button is only
		// interactable when it is non-null.
		ConversionData cd = new ConversionData(GM, lastResLoad, lastResOut, amount);
		
		if (cd.transmute) {
			SelectAlchemyMode(0);
		} else {
			SelectAlchemyMode(1);
		}

		ResourceBasicType basicType = CustomFunctions.GetResourceBasicType(lastResLoad);

		switch (basicType) {
			case ResourceBasicType.wood:
				SelectSourceResType(0);
				break;
			case ResourceBasicType.ooze:
				SelectSourceResType(1);
				break;
			case ResourceBasicType.ore:
				SelectSourceResType(2);
				break;
			case ResourceBasicType.gems:
				SelectSourceResType(3);
				break;
			case ResourceBasicType.runestones:
				SelectSourceResType(4);
				break;
			case ResourceBasicType.blueprints:
				SelectSourceResType(5);
				break;
			case ResourceBasicType.turds:
				SelectSourceResType(6);
				break;
			// Other basic types leave the load toggles unchanged.
			default:
				break;
		}

		foreach (AlchResSelectToggle toggle in resLoadToggles) {
			if (toggle.resourceType == GM.player.alchemist.previousContents.type) {
				toggle.SelectThisRes ();
				break;
			}
		}

		// Written unformatted; the clamp on the next line reformats it with "n0".
		resLoadInputText.SetTextWithoutNotify (GM.player.alchemist.previousContents.amount.ToString ());
		// Order matters here. The mode and source type must be chosen first so the load toggles
		// exist. This clamp then limits the old amount to the current vat size and holdings, and
		// it opens the output box whose toggles are selected next.
		ChangeAmountToLoadButton (0);

		foreach (AlchResSelectToggle toggle in resConvertToToggles) {
			if (toggle.resourceType == GM.player.alchemist.previousTarget) {
				toggle.SelectThisRes ();
				break;
			}
		}
	}

	public void ResetResSelectionBox(){
		//NONE, TRANSMUTE/TRANSMOGRIFY, RESOURCE LOAD, RESOURCE TYPES
		alchemyMode = AlchemyMode.none;
		selectedResOut = ResourceType.none;
		selectedResToLoad = ResourceType.none;
		// Not one of the seven types the source buttons set, so no output list matches it until a
		// source type is picked.
		selectedBasicType = ResourceBasicType.mullets;
		transmuteButton.interactable = true;
		transmogrifyButton.interactable = true;
		resLoadTypesBox.gameObject.SetActive (false);
		resLoadActualBox.gameObject.SetActive (false);
		resConvertToBox.gameObject.SetActive (false);
		resLoadInputText.gameObject.SetActive (false);
		finalStepsBox.gameObject.SetActive (false);
	}

	public void ShowOutputResourceSelectionBox() {
		//set the toggle group values to none and the output type to none
		if (!resConvertToBox.gameObject.activeSelf) {
			resConvertToToggleGroup.SetAllTogglesOff (true);
			resConvertToBox.gameObject.SetActive (true);
		}
		List<ResourceType> availableTypes;
		//if the transmute button has been pressed then the available types are everything on the spectrum
		if (alchemyMode == AlchemyMode.transmute) {
			availableTypes = CustomFunctions.GetResourceTypeList (selectedBasicType);
		//else the only choices to transmogrify into are the ones in the tier above and below it
		} else {
			availableTypes = CustomFunctions.GetResourceTierList (CustomFunctions.GetResourceTier (selectedResToLoad));
			// Removes the first entry of the tier list before the source type is filtered out
			// below.
			availableTypes.Remove (availableTypes [0]);
		}
		//set the values of the convert to resource toggles
		int index = 0;
		foreach (ResourceType type in availableTypes) {
			// The source type is skipped so a resource can never be converted into itself.
			// resConvertToToggles must be at least as long as the remaining list.
			if (type != selectedResToLoad) {
				resConvertToToggles [index].gameObject.SetActive (true);
				resConvertToToggles [index].SetResType (type, false);//parameters are resource and gray out flag
				index++;
			}
		}
		for (; index < resConvertToToggles.Length; index++) {
			resConvertToToggles [index].gameObject.SetActive (false);
		}
	}

	public void ShowSelectResourcesPanel() {
		//turn on the storage panel
		CustomFunctions.ShowObject(selectResUiBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		// The redo button only appears once purchase 162 is owned, and it is disabled until a
		// conversion has been started.
		if (GM.player.GetPurchase (162).purchased > 0) {
			redoLastButton.gameObject.SetActive (true);
			if (GM.player.alchemist.previousContents == null) {
				redoLastButton.interactable = false;
				redoLastFromRes.sprite = Resources.Load<Sprite> ("Icons/UI/NotFound");
				redoLastToRes.sprite = Resources.Load<Sprite> ("Icons/UI/NotFound");
			} else {
				redoLastButton.interactable = true;
				redoLastFromRes.sprite = CustomFunctions.GetResourceSprite (GM.player.alchemist.previousContents.type);
				redoLastToRes.sprite = CustomFunctions.GetResourceSprite (GM.player.alchemist.previousTarget);
			}
		} else {			
			redoLastButton.gameObject.SetActive (false);
		}
	}

	public void SelectAlchemyMode(int mode) {
		switch (mode){
		//Transmute
		case 0:
			alchemyMode = AlchemyMode.transmute;
			transmuteButton.interactable = false;
			transmogrifyButton.interactable = true;
			break;
		//Transmogrify
		case 1:
			alchemyMode = AlchemyMode.transmogrify;
			transmogrifyButton.interactable = false;
			transmuteButton.interactable = true;
			break;
		}
		//turn on the source resource box
		resLoadTypesBox.gameObject.SetActive(true);
		resLoadActualBox.gameObject.SetActive(false);
		resConvertToBox.gameObject.SetActive(false);
		resLoadInputText.gameObject.SetActive(false);
		finalStepsBox.gameObject.SetActive(false);
	}

	public void SelectSourceRes(ResourceType type) {
		selectedResToLoad = type;
		resLoadInputText.text = "0";
		resLoadInputText.gameObject.SetActive(true);
		finalStepsBox.gameObject.SetActive (false);
		// A target picked for the previous source may not be valid for the new one.
		resConvertToToggleGroup.SetAllTogglesOff (true);
		Resource res = GM.player.GetResource(selectedResToLoad);
		currentAmountText.text = "You have " + DisplayConversions.Display_KMBT(res.amount) + " " + res.DisplayName();
	}

	public void SelectSourceResType(int source) {
		//reset the resource toggles and the convert-into resource toggles
		resLoadToggleGroup.SetAllTogglesOff ();
		resConvertToToggleGroup.SetAllTogglesOff ();
		// The case numbers must match the order used by RedoLastConversion. An unknown index
		// leaves the load toggles as they were but still opens the amount box.
		switch (source){
		//Wood
		case 0:
			selectedBasicType = ResourceBasicType.wood;
			// Assumes at least six load toggles; each is greyed out until the player has that
			// resource.
			resLoadToggles [0].SetResType (ResourceType.wood, true); //values are resource, and gray out flag
			resLoadToggles [1].SetResType (ResourceType.wood2, true);
			resLoadToggles [2].SetResType (ResourceType.wood3, true);
			resLoadToggles [3].SetResType (ResourceType.wood4, true);
			resLoadToggles [4].SetResType (ResourceType.wood5, true);
			resLoadToggles [5].SetResType (ResourceType.wood6, true);
			break;

		//Slime
		case 1:
			selectedBasicType = ResourceBasicType.ooze;
			resLoadToggles [0].SetResType (ResourceType.ooze, true);
			resLoadToggles [1].SetResType (ResourceType.ooze2, true);
			resLoadToggles [2].SetResType (ResourceType.ooze3, true);
			resLoadToggles [3].SetResType (ResourceType.ooze4, true);
			resLoadToggles [4].SetResType (ResourceType.ooze5, true);
			resLoadToggles [5].SetResType (ResourceType.ooze6, true);
			break;

		//Stone
		case 2:
			selectedBasicType = ResourceBasicType.ore;
			resLoadToggles [0].SetResType (ResourceType.ore, true);
			resLoadToggles [1].SetResType (ResourceType.ore2, true);
			resLoadToggles [2].SetResType (ResourceType.ore3, true);
			resLoadToggles [3].SetResType (ResourceType.ore4, true);
			resLoadToggles [4].SetResType (ResourceType.ore5, true);
			resLoadToggles [5].SetResType (ResourceType.ore6, true);
			break;

		//Gems
		case 3:
			selectedBasicType = ResourceBasicType.gems;
			resLoadToggles [0].SetResType (ResourceType.gems, true);
			resLoadToggles [1].SetResType (ResourceType.gems2, true);
			resLoadToggles [2].SetResType (ResourceType.gems3, true);
			resLoadToggles [3].SetResType (ResourceType.gems4, true);
			resLoadToggles [4].SetResType (ResourceType.gems5, true);
			resLoadToggles [5].SetResType (ResourceType.gems6, true);
			break;

		//Runestones
		case 4:
			selectedBasicType = ResourceBasicType.runestones;
			resLoadToggles [0].SetResType (ResourceType.runestones, true);
			resLoadToggles [1].SetResType (ResourceType.runestones2, true);
			resLoadToggles [2].SetResType (ResourceType.runestones3, true);
			resLoadToggles [3].SetResType (ResourceType.runestones4, true);
			resLoadToggles [4].SetResType (ResourceType.runestones5, true);
			resLoadToggles [5].SetResType (ResourceType.runestones6, true);
			break;

		//Blueprints
		case 5:
			selectedBasicType = ResourceBasicType.blueprints;
			resLoadToggles [0].SetResType (ResourceType.prints, true);
			resLoadToggles [1].SetResType (ResourceType.prints2, true);
			resLoadToggles [2].SetResType (ResourceType.prints3, true);
			resLoadToggles [3].SetResType (ResourceType.prints4, true);
			resLoadToggles [4].SetResType (ResourceType.prints5, true);
			resLoadToggles [5].SetResType (ResourceType.prints6, true);
			break;

		//Gold
		case 6:
			selectedBasicType = ResourceBasicType.turds;
			resLoadToggles [0].SetResType (ResourceType.turds, true);
			resLoadToggles [1].SetResType (ResourceType.turds2, true);
			resLoadToggles [2].SetResType (ResourceType.turds3, true);
			resLoadToggles [3].SetResType (ResourceType.turds4, true);
			resLoadToggles [4].SetResType (ResourceType.turds5, true);
			resLoadToggles [5].SetResType (ResourceType.turds6, true);
			break;
		}
		//turn on the source amount box
		currentAmountText.text = "";
		resLoadActualBox.gameObject.SetActive(true);
		resLoadInputText.gameObject.SetActive(false);
		resConvertToBox.gameObject.SetActive(false);
		finalStepsBox.gameObject.SetActive (false);

	}

	//This function sets the selectedResOut variable, shows the final steps panel, and updates the cost and output
	public void SelectOutputRes(ResourceType type) {
		selectedResOut = type;
		finalStepsBox.gameObject.SetActive(true);
		UpdateCostAndOutput();
	}

	public void ShowFeatureOverlay() {
		if (overlayOpen) {
			CustomFunctions.HideObject(featureOverlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
			overlayOpen = false;
		} else {
			CustomFunctions.ShowObject(featureOverlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
			double allMult = GM.GetGlobalModValue (GlobalModTypes.alchTransmuteExchange, true, ModType.mult);
			double alchMult2 = GM.GetGlobalModValue(GlobalModTypes.alchTransmogrifyExchange, true, ModType.mult);
			allMult *= 1 + alchemyFeature.level * .0075; 
			alchMult2 *= 1 + alchemyFeature.level * .0075;
			alchemyBonusesText.text = 
				DisplayConversions.Xmult(currentTransmuteSpeed, 2) + 
				"\n" + DisplayConversions.Xmult(1/currentTransmuteCost, 2) + 
				"\n" + DisplayConversions.Xmult(allMult, 2) + 
				"\n" + DisplayConversions.Xmult(currentTransmogrifySpeed, 2) + 
				"\n" + DisplayConversions.Xmult(1 / currentTransmogrifyCost, 2) + 
				"\n" + DisplayConversions.Xmult(alchMult2, 2) + "\n";

			activityNumHeroesText.text = alchemyParty.heroes.Count.ToString ();
			activityHeroesEffectText.text = DisplayConversions.Xmult (alchemyParty.CalculatePartyEffect (), 2);
			overlayOpen = true;
		}
	}

	public void ShowResourcesBox() {
		//then show the resource box
		CustomFunctions.ShowObject(resourcesConversionPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		UpdateResourcesBox();

	}

	public void StartConversion() {
		
		double amount;
		// The field holds text formatted with "n0" (e.g. "1,234"). double.TryParse accepts
		// thousands separators by default, so that text parses back.
		if (!double.TryParse (resLoadInputText.text, out amount)) {
			GM.PopUpBox ("Invalid Number Detected", "The amount box has an invalid value in it - please fix it and try again", 3, Feature.alchemy, "Icons/UI/exclamation", null);
			resLoadInputText.text = "0";
			return;
		}
		Resource contents = new Resource(selectedResToLoad, amount);
		Resource res = GM.player.GetResource (selectedResToLoad);
		// The conversion data is rebuilt only when the amount has to be clamped to the player's
		// holdings. Otherwise the data from the last UpdateCostAndOutput call is used, so that
		// call must have run for the same source, target and amount.
		if (contents.amount > res.amount) {
			contents.amount = res.amount;
			currentConversionData = new ConversionData(GM, selectedResToLoad, selectedResOut, contents.amount);
		}

		//only let it convert if the player can really afford it!
		if (GM.player.CanAffordResource (currentConversionData.totalCost)) {
			//These tell the computer to actually convert the selected resource.
			selectedVat.LoadVat (contents, selectedResOut, currentConversionData);
			GM.player.alchemist.previousContents = new Resource (contents.type, contents.amount);
			GM.player.alchemist.previousTarget = selectedResOut;

			//now actually deduct the cost from the players resources
			GM.player.SpendResource (contents.type, contents.amount);
			GM.player.SpendResource (currentConversionData.totalCost.type, currentConversionData.totalCost.amount);

			//This updates the vat display to show it is earning the resources
			SetupOnStartup ();

			GM.marketplaceMgr.CheckNotifications ();
		} else {
			GM.PopUpBox ("You Can't Afford That", "You don't have enough mullets to fund that conversion!", 3, Feature.alchemy, "Icons/UI/exclamation", null);
		}
		alchemistChatText.text = "The conversion process has started!  Come back to claim your new resources later!";
	}

	public void UpdateBonuses() {
		// At level 10, with a flat mod of 0 and a mult mod of 1: (10*250 + 5000) * 1 = 7500.
		currentMaxVatSize = ((alchemyFeature.level * 250 + 5000d) + GM.GetGlobalModValue(GlobalModTypes.alchMaxVatCapacity, true, ModType.flat)) * GM.GetGlobalModValue(GlobalModTypes.alchMaxVatCapacity, true, ModType.mult);
		maxVatSizeText.text = DisplayConversions.ConvertNumberForDisplay (currentMaxVatSize);

		double workerBonus = alchemyParty.CalculatePartyEffect() * alchemyFeature.GetWorkerBonus(0.05, GM);	//bonus from the party and the assigned workers
		//talent bonus from the heroes in the party and from all of the player's heroes
		double talentBonus = GM.player.TalentBonusRollUp (alchemyParty.heroes, 7021, 1, 1d);
		// The "- 1d" makes the two talent multipliers stack additively: 1.2 from the party and 1.1
		// from all heroes give 1.3, not 1.32.
		talentBonus += GM.player.TalentBonusRollUp (GM.player.heroes, 7021, 0, 1d) - 1d;

		// Each level adds 4% transmute speed; the speed upgrade only applies once it has been
		// bought.
		currentTransmuteSpeed = GM.GetGlobalModValue(GlobalModTypes.alchAllSpeed, true, ModType.mult) * GM.GetGlobalModValue(GlobalModTypes.alchTransmuteSpeed, true, ModType.mult) * workerBonus * talentBonus * (1 + (alchemyFeature.level * .04));
		if (alchConvertSpeedUpgrade.level > 0)
			currentTransmuteSpeed *= alchConvertSpeedUpgrade.effectAmount;
		currentTransmuteSpeed *= GM.marketplaceMgr.marketBuilding.GetBuildingUpgradeEffectAmount (4, false);
		// Each level scales the transmute cost multiplier by 2% (level 10 gives x1.2). The cost
		// upgrade divides the result.
		currentTransmuteCost = GM.GetGlobalModValue(GlobalModTypes.alchAllCost, true, ModType.mult) * GM.GetGlobalModValue(GlobalModTypes.alchTransmuteCost, true, ModType.mult) * (1 + (alchemyFeature.level * .02));
		if (alchConvertCostUpgrade.level > 0)
			currentTransmuteCost /= alchConvertCostUpgrade.effectAmount;
		// Up rates divide by the global mod and by 1% per level, so bonuses lower the input
		// needed; down rates multiply instead. With a mod of 1 at level 20: up 12/1.2 = 10.0 : 1,
		// down 8*1.2 = 9.6 : 1.
		currentTransmuteExchangeUp = 12d/GM.GetGlobalModValue(GlobalModTypes.alchTransmuteExchange, true, ModType.mult) / (1 + (alchemyFeature.level * .01));
		currentTransmuteExchangeDown = 8 * GM.GetGlobalModValue(GlobalModTypes.alchTransmuteExchange, false, ModType.mult) * (1 + (alchemyFeature.level * .01));

		currentTransmogrifySpeed = GM.GetGlobalModValue(GlobalModTypes.alchAllSpeed, false, ModType.mult) * GM.GetGlobalModValue(GlobalModTypes.alchTransmogrifySpeed, true, ModType.mult) * workerBonus * talentBonus * (1 + (alchemyFeature.level * .03));
		if (alchConvertSpeedUpgrade.level > 0)
			currentTransmogrifySpeed *= alchConvertSpeedUpgrade.effectAmount;
		currentTransmogrifySpeed *= GM.marketplaceMgr.marketBuilding.GetBuildingUpgradeEffectAmount (4, false);
		currentTransmogrifyCost = GM.GetGlobalModValue(GlobalModTypes.alchAllCost, false, ModType.mult) * GM.GetGlobalModValue(GlobalModTypes.alchTransmogrifyCost, true, ModType.mult) * (1 + (alchemyFeature.level * .015));
		if (alchConvertCostUpgrade.level > 0)
			currentTransmogrifyCost /= alchConvertCostUpgrade.effectAmount;
		// At level 0 with a mod of 1 this shows 2.5 : 1 up and 1.6 : 1 down.
		currentTransmogrifyExchangeUp = 2.5 / GM.GetGlobalModValue(GlobalModTypes.alchTransmogrifyExchange, true, ModType.mult) / (1 + (alchemyFeature.level * .0075));
		currentTransmogrifyExchangeDown = 1.6 * GM.GetGlobalModValue(GlobalModTypes.alchTransmogrifyExchange, false, ModType.mult) * (1 + (alchemyFeature.level * .0075));
		passiveBonus = alchemyParty.GetPassiveBonus (ClassDB.GetClass (8), 1);

		transmuteExchangeRateUpText.text = currentTransmuteExchangeUp.ToString ("n1") + " : 1";
		transmuteExchangeRateDownText.text = currentTransmuteExchangeDown.ToString ("n1") + " : 1";
		transmogrifyExchangeRateUpText.text = currentTransmogrifyExchangeUp.ToString ("n1") + " : 1";
		transmogrifyExchangeRateDownText.text = currentTransmogrifyExchangeDown.ToString ("n1") + " : 1";
	}

	public void UpdateCostAndOutput() {
		currentConversionData = new ConversionData(GM, selectedResToLoad, selectedResOut, enteredValue);

		//reset the cost box and only display it if we have something to display
		if (convertCostBox.AddResourceCost (currentConversionData.totalCost)) {
			startConversionButton.interactable = true;
		} else {
			startConversionButton.interactable = false;
		}
		if (currentConversionData.amountOut < 1) {
			startConversionButton.interactable = false;
			expectedOutputText.text = "Not enough input resources to generate 1 converted resource";
		} else {
			Resource output = new Resource(selectedResOut);
			expectedOutputText.text = "Expected output: " + DisplayConversions.Display_KMBT (currentConversionData.amountOut) + " " + output.DisplayName () + " in " + DisplayConversions.FormatTime_D_H_M_S (currentConversionData.totalTime, 2);
		}
	}

	public void UpdateFeatureXpBar() {
		alchemyXpBar.value = alchemyFeature.GetXpPercentage();
		alchemyXpText.text = alchemyFeature.GetXpString();
		alchemyLeveltext.text= alchemyFeature.level.ToString("n0");
	}

	public void UpdateResourcesBox() {
		//loop through all of the spots and see what we have
		double val1 = 0;
		double val2 = 0;

		//get the lists sorted
		GM.player.alchemist.resourcesConvertedFrom = GM.player.alchemist.resourcesConvertedFrom.OrderByDescending (res => res.amount).ToList ();
		int index = 0;
		foreach (Resource res in GM.player.alchemist.resourcesConvertedFrom) {
			// NaN amounts are overwritten in the player's stored list, not only in the display.
			if (double.IsNaN (res.amount))
				res.amount = 69;
			// Entries below 1 are neither shown nor counted. Entries past the last slot are not
			// shown but still count toward the totals.
			if (res.amount >= 1) {
				if (index < resourcesConsumed.Length) {
					resourcesConsumed [index].gameObject.SetActive (true);
					resourcesConsumed [index].AddResource (res);			
				}
				val1 += res.amount;
				index++;
			}
		}
		for (; index < resourcesConsumed.Length; index++) {
			resourcesConsumed [index].gameObject.SetActive (false);			
		}

		//sort the converted to list
		GM.player.alchemist.resourcesConvertedTo = GM.player.alchemist.resourcesConvertedTo.OrderByDescending (res => res.amount).ToList ();
		index = 0;
		foreach (Resource res in GM.player.alchemist.resourcesConvertedTo) {
			if (double.IsNaN (res.amount))
				res.amount = 69;
			if (res.amount >= 1) {
				if (index < resourcesCreated.Length) {
					resourcesCreated [index].gameObject.SetActive (true);
					resourcesCreated [index].AddResource (res);			
				}
				val2 += res.amount;
				index++;
			}
		}
		for (; index < resourcesCreated.Length; index++) {
			resourcesCreated [index].gameObject.SetActive (false);
		}
		totalResConsumed.text = "Total Resources Consumed: " + DisplayConversions.Display_KMBT (val1);
		totalResCreated.text = "Total Resources Created: " + DisplayConversions.Display_KMBT (val2);
	}

	//this does the actual updating of each of the AlchemyVats
	//duration is the amount of time passed since the last update
	public void UpdateVats(float duration) {
		idleVats = 0;
		foreach (AlchemizerSlot slot in alchemizerSlot) {
			// Empty slots are skipped by short-circuit. A true result from UpdateVat counts the
			// vat as idle, and the count is rebuilt from zero on every tick.
			if ((slot.alchemyVat != null) && (slot.UpdateVat (duration)))
				idleVats++;
		}
	}

	
}
