/*
 * Drives the fortress foreman screen and the background training of every foreman. Awake fills the
 * per-foreman data list and collects the training boxes; SetupOnStartup must then run to fetch the
 * building upgrade that the training-speed bonus reads. Update runs three timers on game time: a
 * one-second UI refresh, a five-second training step and a sixty-second bonus recalculation.
 * ShowForemanDetails rebuilds the whole panel for one foreman, and the button handlers (hire,
 * start training, smart-training toggle) change foreman state through it and then call it again to
 * redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Text;


public class ForemanMgr : MonoBehaviour
{
	public readonly float tickPeriod = 1f;
	private float tickTime;
	public readonly float slowTickPeriod = 5f;
	/// <summary>
	/// Starts the five-second training timer part-way through, so the first training step comes
	/// before a full period has passed.
	/// </summary>
	private float slowTickTime = 3.2f;
	public readonly float longTickPeriod = 60f;
	/// <summary>
	/// With a start of 7 and a period of 60, the first bonus recalculation comes after about 53
	/// seconds of running time.
	/// </summary>
	private float longTickTime = 7f;
	public GameManager GM;
	public List<ForemanData> foremanData = new List<ForemanData>();
	/// <summary>
	/// Multiplier for foreman learning speed; it stays 1 until UpdateForemanTrainingSpeedBonus
	/// first runs.
	/// </summary>
	public double foremanTraingSpeedBonus = 1;

	public TextMeshProUGUI buildCrewsText;

	public Foreman currentForeman;
	public Foreman selectedForeman;

	[Header("Current Foreman Header Stuff")]
	public TextMeshProUGUI curForemanName;
	public TextMeshProUGUI curForemanDesc;
	public TextMeshProUGUI curForemanStats;
	public Image curForemanImage;
	public Button hireForemanButton;
	public Image currentForemanImage;
	public Image poutingImage;
	public TextMeshProUGUI poutingTimer;
	public Transform automationBox;
	public Toggle smartTrainingToggle;


	[Header("Training Book Stuff")]
	public Transform trainingBoxContainer;
	public ForemanTrainingBox[] trainingBoxes;


	[Header("Available Foreman Panel on Right")]
	public Image[] foremanImages;
	public Image[] foremanActivityImages;
	public Sprite[] foremenSprites;
	public Sprite locked;
	public Sprite currentForemanActivity;

	//TRACKING VARS
	private readonly List<int> displayOrder = new List<int> { 0, 1, 2, 4, 5, 3, 6 };
	/// <summary>
	/// The one-second refresh of the pouting timer and the training-box countdowns runs only while
	/// this is true.
	/// </summary>
	public bool detailsShowing;
	public BuildingUpgrade TrainingSpeedBldgUpg;

	private void Awake()
	{
		BuildForemanDatabase();
		trainingBoxes = trainingBoxContainer.GetComponentsInChildren<ForemanTrainingBox>();
	}

	public void SetupOnStartup()
	{
		// This must run before the first long tick, because UpdateForemanTrainingSpeedBonus reads
		// this upgrade's level and effect.
		TrainingSpeedBldgUpg = GM.player.fortress.GetBuilding(3).GetBuildingUpgrade(4);
		UpdateForemanTrainingSpeedBonus();
		tickTime = 0;
		// Restarts the slow timer at 4.4 of its 5-second period, so the first training step runs
		// about 0.6 seconds after startup.
		slowTickTime = 4.4f;
	}
	
	void Update()
    {
		// Timers only advance while the game runs, but the checks below still run every frame, so
		// paused time never counts toward training.
		if(GM.gameIsRunning)
        {
			slowTickTime += Time.deltaTime;
			tickTime += Time.deltaTime;
			longTickTime += Time.deltaTime;
        }

		if (tickTime > tickPeriod)
		{
			if (!GM.player.GetFeature(Feature.fortress).unlocked) // disable timer if the feature is locked and thus these buttons aren't even on-screen.
			{
				// Pushing both timers far below zero stops the refresh and training ticks until
				// that much running time has built up again. The return also skips the long tick
				// for this frame.
				tickTime = -99999;
				slowTickTime = -99999;
				return;
			}

			if (detailsShowing)
            {
				if (selectedForeman.poutingCooldown > 0)
					UpdatePoutingTime();
				foreach (ForemanTrainingBox t in trainingBoxes)
					t.UpdateTimeLeft();
			}
			tickTime = 0;
		}
		if (longTickTime > longTickPeriod)
        {
			UpdateForemanTrainingSpeedBonus();
			longTickTime = 0;
        }

		if (slowTickTime > slowTickPeriod)
        {
			// Passes the real elapsed time, which can run past 5 by a frame's length, instead of
			// the fixed period, so the overshoot still counts toward training.
			TrainForemen(slowTickTime);
			slowTickTime = 0;
        }
	}


	/// <summary>
	/// Adds six entries with ids 0 to 5. Each entry has seven starting upgrade multipliers with ids
	/// 0 to 6, which the upgrade ids in FormatForemanAbilities and ShowForemanDetails refer to.
	/// </summary>
	public void BuildForemanDatabase()
	{
		ForemanData id = new ForemanData
		{
			id = 0,
			name = "Iggy Ignoramus",
			desc = "Some douche who you rescued from a giant spider and now builds stuff for you in return.  Meh at pretty much everything and is not super bright, but he gets the job done, I guess.",
			startingUpgrades = new List<ForemanUpgrade>()
		};
		id.startingUpgrades.Add(new ForemanUpgrade(0, 1f));
		id.startingUpgrades.Add(new ForemanUpgrade(1, 1f));
		id.startingUpgrades.Add(new ForemanUpgrade(2, 1f));
		id.startingUpgrades.Add(new ForemanUpgrade(3, 0.75f));
		id.startingUpgrades.Add(new ForemanUpgrade(4, 0.75f));
		id.startingUpgrades.Add(new ForemanUpgrade(5, 1f));
		id.startingUpgrades.Add(new ForemanUpgrade(6, 1f));
		foremanData.Add(id);

		ForemanData f1 = new ForemanData
		{
			id = 1,
			name = "Fo'Sho'nuff",
			desc = "The former Shogun of Harlem. Used to be a master of martial arts, but after getting spanked by Leroy Green he decided to go into construction and it turned out that he was pretty good at it.  He is fast, but inefficient.",
			startingUpgrades = new List<ForemanUpgrade>()
		};
		f1.startingUpgrades.Add(new ForemanUpgrade(0, 1.25f));
		f1.startingUpgrades.Add(new ForemanUpgrade(1, 0.82f));
		f1.startingUpgrades.Add(new ForemanUpgrade(2, 0.8f));
		f1.startingUpgrades.Add(new ForemanUpgrade(3, 0.5f));
		f1.startingUpgrades.Add(new ForemanUpgrade(4, 0.86f));
		f1.startingUpgrades.Add(new ForemanUpgrade(5, 0.82f));
		f1.startingUpgrades.Add(new ForemanUpgrade(6, 1.05f));
		foremanData.Add(f1);

		ForemanData f2 = new ForemanData
		{
			id = 2,
			name = "Ardeath Bay",
			desc = "Chief of the Medjai, or at least used to be, before that douche Rick O'Cornell freed The Mummy and so he lost his job and became just another construction dude.  He is slow, but efficient.",
			startingUpgrades = new List<ForemanUpgrade>()
		};
		f2.startingUpgrades.Add(new ForemanUpgrade(0, 0.8f));
		f2.startingUpgrades.Add(new ForemanUpgrade(1, 1.25f));
		f2.startingUpgrades.Add(new ForemanUpgrade(2, 1.1f));
		f2.startingUpgrades.Add(new ForemanUpgrade(3, 0.67f));
		f2.startingUpgrades.Add(new ForemanUpgrade(4, 0.7f));
		f2.startingUpgrades.Add(new ForemanUpgrade(5, 1.05f));
		f2.startingUpgrades.Add(new ForemanUpgrade(6, 1.1f));
		foremanData.Add(f2);

		ForemanData f3 = new ForemanData
		{
			id = 3,
			name = "Liz Shermann",
			desc = "She has an advantage that if she builds something she doesn't like, she can just burn it down to the ground right away.  Not helpful for you right now, though.  She is slow and inefficient, but learns fast and inspires workers.",
			startingUpgrades = new List<ForemanUpgrade>()
		};
		f3.startingUpgrades.Add(new ForemanUpgrade(0, 0.8f));
		f3.startingUpgrades.Add(new ForemanUpgrade(1, 0.8f));
		f3.startingUpgrades.Add(new ForemanUpgrade(2, 1.4f));
		f3.startingUpgrades.Add(new ForemanUpgrade(3, 1.0f));
		f3.startingUpgrades.Add(new ForemanUpgrade(4, 0.9f));
		f3.startingUpgrades.Add(new ForemanUpgrade(5, 1.2f));
		f3.startingUpgrades.Add(new ForemanUpgrade(6, 1.2f));
		foremanData.Add(f3);

		ForemanData f4 = new ForemanData
		{
			id = 4,
			name = "Shrmuck",
			desc = "Dumb as a box of rocks and has trouble doing more than one thing at a time, but when doing one thing, he does that thing pretty well, all things considered.",
			startingUpgrades = new List<ForemanUpgrade>()
		};
		f4.startingUpgrades.Add(new ForemanUpgrade(0, 1.15f));
		f4.startingUpgrades.Add(new ForemanUpgrade(1, 1.15f));
		f4.startingUpgrades.Add(new ForemanUpgrade(2, 1.15f));
		f4.startingUpgrades.Add(new ForemanUpgrade(3, 0.4f));
		f4.startingUpgrades.Add(new ForemanUpgrade(4, 0.55f));
		f4.startingUpgrades.Add(new ForemanUpgrade(5, 0.65f));
		f4.startingUpgrades.Add(new ForemanUpgrade(6, 1.5f));
		foremanData.Add(f4);

		ForemanData f5 = new ForemanData
		{
			id = 5,
			name = "Galadriella",
			desc = "A royal elf that used to rule kingdoms, but now just builds stuff.  Not very fast or efficient, but suffers only a small penalty for many concurrent builds.",
			startingUpgrades = new List<ForemanUpgrade>()
		};
		f5.startingUpgrades.Add(new ForemanUpgrade(0, 0.75f));
		f5.startingUpgrades.Add(new ForemanUpgrade(1, 0.75f));
		f5.startingUpgrades.Add(new ForemanUpgrade(2, 0.75f));
		f5.startingUpgrades.Add(new ForemanUpgrade(3, 1.5f));
		f5.startingUpgrades.Add(new ForemanUpgrade(4, 0.9f));
		f5.startingUpgrades.Add(new ForemanUpgrade(5, 0.8f));
		f5.startingUpgrades.Add(new ForemanUpgrade(6, 1f));
		foremanData.Add(f5);

	}

	public ForemanData GetForemanData(int id)
	{
		// Looks the entry up by its id field rather than by list position, and List.Find returns
		// null when no entry has that id.
		return foremanData.Find(data => data.id == id);
	}

	public string FormatForemanAbilities(Foreman foreman)
	{
		// Writes one line per upgrade in displayOrder, so the lines must match the order of the
		// stat labels beside them.
		StringBuilder sb = new StringBuilder();

		foreach (int id in displayOrder)
		{
			switch (id)
			{
				case 3: //wonder training speed
					// Upgrade 3 is shown as a plain whole number rather than a multiplier.
					sb.AppendLine(foreman.GetUpgradeValue(id).ToString("n0"));
					break;
				case 6: //pouting TIME
					// Shown inverted, so a value of 1.25 is displayed as the multiplier for 0.8.
					sb.AppendLine(DisplayConversions.Xmult(1f / foreman.GetUpgradeValue(id)));
					break;
				default:
					sb.AppendLine(DisplayConversions.Xmult(foreman.GetUpgradeValue(id)));
					break;
			}
			
		}

		return sb.ToString();
	}

	public void SetNewForeman()
	{
		Foreman foreman = GM.player.fortress.GetForeman(selectedForeman.id);
		if (foreman.id != GM.player.fortress.currentForemanID)
		{
			// The swap happens only when another foreman is chosen; choosing the current one just
			// redraws the panel.
			currentForeman.DemoteForeman();
			foreman.PromoteForeman(GM);
		}
		// Redraws using the fortress's current foreman id, not the selection.
		ShowForemanDetails(GM.player.fortress.currentForemanID);
		GM.fortressMgr.UpdateForemanHeader();
	}

	public void ShowForemanDetails(int whichForeman)
	{
		selectedForeman = GM.player.fortress.GetForeman(whichForeman);
		// Returns null when no data entry has this id.
		ForemanData FD = GetForemanData(whichForeman);
		UpdateAutomationSetting();

		// Hire button and pouting overlay: the current foreman shows its own badge, a pouting
		// foreman shows the countdown and cannot be hired, and any other foreman can be hired.
		if (currentForeman.id == whichForeman)
		{
			CustomFunctions.ShowObject(currentForemanImage.gameObject); //SHOW CURRENT FOREMAN
			CustomFunctions.HideObject(poutingImage.gameObject); //HIDE POUTING IMAGE ON CURRENT FOREMAN
			CustomFunctions.HideObject(hireForemanButton.gameObject); //HIDE HIRE BUTTON ON CURRENT FOREMAN
		}
        else
        {
			CustomFunctions.HideObject(currentForemanImage.gameObject); //HIDE CURRENT FOREMAN
			if (selectedForeman.poutingCooldown > 0) //IF SELECTED FOREMAN IS NOT CURRENT AND POUTING SHOW POUTING IMAGE AND TIME, AND HIDE HIRE BUTTON
			{
				CustomFunctions.ShowObject(poutingImage.gameObject);
				UpdatePoutingTime();
				CustomFunctions.HideObject(hireForemanButton.gameObject);
			}
			else
			{
				CustomFunctions.HideObject(poutingImage.gameObject); //SHOW BASIC IDLE IMAGE ON SELECTED FOREMAN
				CustomFunctions.ShowObject(hireForemanButton.gameObject);
			}
        }
		
		curForemanName.text = FD.name;
		curForemanImage.sprite = foremenSprites[selectedForeman.id];
		curForemanDesc.text = FD.desc;
		curForemanStats.text = FormatForemanAbilities(selectedForeman);


		// Training speed handed to every box is the global bonus times this foreman's upgrade 5
		// value. For example, 1.2 × 1.25 gives 1.5.
		double modifiedSpeed = foremanTraingSpeedBonus;
		modifiedSpeed *= selectedForeman.GetUpgradeValue(5);

		foreach (int id in displayOrder)
		{
			// trainingBoxes is indexed by upgrade id, so the children found in Awake must be in
			// upgrade-id order. Boxes 2 and 3 are hidden and skipped, receiving no AddTraining
			// call, until their unlocks are owned.
			if (id == 2)
			{
				if (GM.player.IsUnlocked(Unlocks.workers))
				{
					trainingBoxes[id].gameObject.SetActive(true);
				}
				else
                {
					trainingBoxes[id].gameObject.SetActive(false);
					continue;
				}
				
			}
			if(id == 3)
            {
                if (!GM.player.IsUnlocked(Unlocks.queuedBuilds))
                {
					trainingBoxes[id].gameObject.SetActive(false);
					continue;
				}
				else
					trainingBoxes[id].gameObject.SetActive(true);
			}
			ForemanUpgrade foremanUpgrade = selectedForeman.GetForemanUpgrade(id);
			trainingBoxes[id].AddTraining(foremanUpgrade, (float)modifiedSpeed);
		}

		// k is the foreman's position in the fortress list and indexes both image arrays, which
		// must be at least as long as that list.
		int k = 0;
		foreach(Foreman foreman in GM.player.fortress.foremen)
        {
			ForemanData data = GetForemanData(foreman.id);
			if (foreman.unlocked)
			{
				foremanImages[k].sprite = foremenSprites[k];
				foremanImages[k].GetComponent<Button>().interactable = true;
				foremanActivityImages[k].color = Color.white;
				if (foreman.id == currentForeman.id)
				{
					foremanActivityImages[k].sprite = currentForemanActivity;
				}
				else if (foreman.currentlyUpgrading >= 0)
				{
					// A foreman that is not current but is training shows an icon loaded from
					// Resources, named by the upgrade id; an idle one (a negative value) gets a
					// transparent icon.
					foremanActivityImages[k].sprite = Resources.Load<Sprite>("Icons/Foremen/" + foreman.currentlyUpgrading.ToString());
				}
				else if (foreman.currentlyUpgrading < 0)
				{
					foremanActivityImages[k].color = Color.clear;
				}
				// Tooltips are keyed by the image object's name, so each image needs a distinct
				// name.
				GM.tooltipPopup.tooltips[foremanImages[k].name] = data.name;
			}
			else
            {
				foremanImages[k].sprite = locked;
				foremanImages[k].GetComponent<Button>().interactable = false;
				foremanActivityImages[k].color = Color.clear;
				GM.tooltipPopup.tooltips[foremanImages[k].name] = "Locked!";
			}
			k++;
        }
		
	}

	public void StartTraining(int whichTraining)
	{
		selectedForeman.StartTraining(whichTraining);
		
		// Redraws the panel so the boxes and activity icons show the new course.
		ShowForemanDetails(selectedForeman.id);
	}

	public void ToggleSmartTraining()
	{
		selectedForeman.smartTraining = !selectedForeman.smartTraining;
		UpdateAutomationSetting();
	}

	/// <summary>
	/// Advances every unlocked foreman by duration seconds. A pouting foreman uses the time to run
	/// down its cooldown first.
	/// </summary>
	public void TrainForemen(float duration)
	{
		foreach (Foreman foreman in GM.player.fortress.foremen)
		{
			if(foreman.unlocked)
            {
				bool lvlUp = false;
				if (foreman.poutingCooldown <= 0)
				{
					lvlUp = foreman.TrainingTick(duration, GM);
				}
				else if (foreman.poutingCooldown > duration)
				{
					foreman.PoutingCooldownTick(duration);
				}
				else
				{
					// Any time left after the cooldown ends still counts. With a cooldown of 2 and
					// a duration of 5, the cooldown is cleared and 3 seconds go to training, but
					// only if a course is in progress.
					float t = duration - foreman.poutingCooldown;
					foreman.PoutingCooldownTick(foreman.poutingCooldown);
					if (foreman.currentlyUpgrading >= 0)
					{
						lvlUp = foreman.TrainingTick(t, GM);
					}
				}

				ForemanData FD = GetForemanData(foreman.id);
				if(lvlUp)
                {
					// Raises one popup for each foreman that finished a course during this step.
					GM.PopUpBox("Foreman Training Complete", FD.name + " finished a training course!  They are still dumb, though.", 1, Feature.fortress, "Icons/Foremen/foreman" + foreman.id.ToString());
				}
			}
		}
		buildCrewsText.text = GM.fortressMgr.totalBuildCrews.ToString("n0");
	}

	public void UpdatePoutingTime()
	{
		poutingTimer.text = "Pouting For:\n\n" + DisplayConversions.FormatTime_D_H_M_S(selectedForeman.poutingCooldown, 2);
	}

	public void UpdateForemanTrainingSpeedBonus()
	{
		// Starts from the global modifier, then adds the building upgrade's effect once that
		// upgrade has a level.
		foremanTraingSpeedBonus = GM.GetGlobalModValue(GlobalModTypes.foremanLearnSpeed);
		if(TrainingSpeedBldgUpg.level > 0)
        {
			foremanTraingSpeedBonus += TrainingSpeedBldgUpg.effectAmount;
		}	
		foreach (Hero hero in GM.player.heroes)
		{
			if (hero.currentClassID == 4)
			{
				// Each hero with class 4 multiplies the bonus again, so several such heroes
				// compound. For example, 1.25 × 1.1 × 1.1 = 1.5125.
				foremanTraingSpeedBonus *= hero.currentClassData.GetPassiveBonus(1, hero.currentClass, hero);
			}
		}
	}
	
	public void UpdateAutomationSetting()
    {
		// The smart-training controls appear only once purchase 58 has been bought.
		if(GM.player.GetPurchase(58).purchased > 0)
        {
			automationBox.gameObject.SetActive(true);
			// Sets the toggle's state without invoking its change listeners.
			smartTrainingToggle.SetIsOnWithoutNotify(selectedForeman.smartTraining);
		}
        else
        {
			automationBox.gameObject.SetActive(false);
		}
    }
}
