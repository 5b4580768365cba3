/*
 * Runs the library screen and its timed study simulation. Update adds up running game time; on a
 * fast tick it advances every hero's current book, refreshes the cached multipliers and rolls
 * study bursts, and on a slower tick it scans for idle heroes or finished books and may switch
 * them automatically. SetupOnStartup resolves the library feature, building and upgrades that the
 * tick path reads. The cached multipliers are written only by UpdateBonuses, so
 * CalculateTotalStudyBonus and the hero panel use values from the last refresh. Shelf paging, the
 * book detail pane and the upgrades overlay all redraw from GM.player.library and BookDB under the
 * same hide-unfound and hide-maxed rules.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LibraryMgr : MonoBehaviour
{
	public GameManager GM;
	public GameFeature libraryFeature;

	/// <summary>
	/// Seconds of running game time since the last fast tick. It is reset to zero after each tick.
	/// </summary>
	private float tickTime;
	/// <summary>
	/// Fast-tick interval in seconds. Study progress, bonus refresh and burst rolls happen at this
	/// rate, not every frame.
	/// </summary>
	public readonly float tickPeriod = 29.7f;
	/// <summary>
	/// Seconds since the last slow tick. The period is subtracted rather than zeroed, so any
	/// overshoot carries into the next interval.
	/// </summary>
	private float slowTickTime;
	public readonly float slowTickPeriod = 181f;

	[Header("Header")]
	public Slider libraryXpBar;
	public TMP_Text libraryXpText;
	public TextMeshProUGUI libraryLevelText;
	public TextMeshProUGUI workerText;
	public Transform libraryIcon;

	[Header("Feature Overlay")]
	public bool overlayOpen;
	public Transform overlayPanel;
	public TMP_Text studyingHeroesText;
	public Transform overlayUpgradesBox;
	/// <summary>
	/// Filled in Awake from the overlay's children. SetupOnStartup loads each slot, and
	/// UpdateUpgradeSlots re-checks whether each can be enabled.
	/// </summary>
	LibraryUpgradeSlot[] libUpgradeSlots;
	public TMP_Text overlayUpgPointsText;
	public TMP_Text overlayBonusesText;
	public Transform activityBox;
	/// <summary>
	/// These two arrays are filled from the same activityBox, and ToggleOverlay pairs them by
	/// index, so icon i and label i must belong to the same entry.
	/// </summary>
	Image[] activityImages;
	TMP_Text[] activityMultText;

	[Header("Selected hero area")]
	public Hero selectedHero;
	/// <summary>
	/// Position in GM.player.heroes that ChangeSelectedHero steps from. Code that assigns
	/// selectedHero directly does not update it.
	/// </summary>
	private int selectedHeroIndex;
	public Image heroImage;
	public Image heroClassImage;
	public Image currentBook;
	public Image currentActivity;
	public TextMeshProUGUI activityMult;
	public TextMeshProUGUI heroMult;
	public TextMeshProUGUI libraryMult;
	public TextMeshProUGUI globalMult;
	public TextMeshProUGUI studyRate;
	public Toggle advanceBookToggle;

	/// <summary>
	/// Zero-based index of the last page for each shelf, recomputed by GetPageCounts. The
	/// current-page fields must stay between 0 and these values.
	/// </summary>
	int maxAccountPage;
	int currentAccountShelf = 0;
	int maxHeroPage;
	int currentHeroShelf = 0;


	[Header("Shelves and slots")]
	public Transform accountBookshelf;
	public BookSlot[] accountBookSlots;
	public TextMeshProUGUI accountShelfNumber;
	public Transform heroBookshelf;
	public BookSlot[] heroBookSlots;
	public TextMeshProUGUI heroShelfNumber;

	[Header("Settings Toggles")]
	public Toggle hideUndiscoveredToggle;
	public Toggle hideMaxToggle;

	[Header("Selected book panel")]
	public Book selectedBook;
	public BookData selectedData;
	public GameObject detailsPane;
	public Image detailsImage;
	public Image detailsAvatar;
	public Slider detailsChapterProgress;
	public TextMeshProUGUI detailsProgressText;
	public TextMeshProUGUI detailsChaptersComplete;
	public TextMeshProUGUI detailsTitle;
	public TextMeshProUGUI detailsTotalChapters;
	public TextMeshProUGUI detailsBonusValue;
	public Image detailsBonusImage;
	public TextMeshProUGUI detailsBonusDescription;
	public TextMeshProUGUI chapterCompleteTime;
	public TextMeshProUGUI detailsFlavorText;
	public Button checkOutReturnButton;
	public TextMeshProUGUI checkOutButtonText;
	public Image[] masteryStars;

	[Header("Temp bonus values")]
	double libraryFeatureBonus = 1;
	double globalStudySpeedBonus = 1;
	public double mastery0Bonus = 1;
	public double mastery1Bonus = 1;
	public double mastery2Bonus = 1;
	public double mastery3Bonus = 1;
	public double mastery4Bonus = 1;
	[System.NonSerialized]
	public double masteryEffBonus = 2;
	[System.NonSerialized]
	public double masterySpeedBonus = 2;
	/// <summary>
	/// Library upgrade value that scales every activity factor in DetermineActivityBonus.
	/// </summary>
	double activityBonus = 1;
	public double libXpBonus = 1;
	public double globalStudyEffectBonus = 1;

	public Building libraryBldg;
	public BuildingUpgrade studySpeedUpg;
	public BuildingUpgrade workerEffUpg;
	public BuildingUpgrade burstUpg;

	private void Awake()
	{
		accountBookSlots = accountBookshelf.GetComponentsInChildren<BookSlot>();
		heroBookSlots = heroBookshelf.GetComponentsInChildren<BookSlot>();
		libUpgradeSlots = overlayUpgradesBox.GetComponentsInChildren<LibraryUpgradeSlot>();
		activityImages = activityBox.GetComponentsInChildren<Image>();
		activityMultText = activityBox.GetComponentsInChildren<TMP_Text>();
		foreach (Image im in activityImages)
		{
			// Gives each activity icon a random name, because ToggleOverlay uses the image's name
			// as its tooltip dictionary key.
			im.name = CustomFunctions.GetRandomNumber(9183, 184).ToString();
		}
	}

	public void SetupOnStartup()
	{
		libraryFeature = GM.player.GetFeature(Feature.library);
		// Returning here while the library is locked leaves the building and upgrade references
		// unset. Update also bails out while the feature is locked, so nothing reads them.
		if (!libraryFeature.unlocked)
		{
			return;
		}
		if (selectedHero == null)
		{
			selectedHeroIndex = 0;
			selectedHero = GM.player.heroes[selectedHeroIndex];
		}
		else if (selectedHero.id==0)
		{
			selectedHeroIndex = 0;
			selectedHero = GM.player.heroes[selectedHeroIndex];
		}
		libraryBldg = GM.player.fortress.GetBuilding(45);
		studySpeedUpg = libraryBldg.GetBuildingUpgrade(0);
		workerEffUpg = libraryBldg.GetBuildingUpgrade(2);
		burstUpg = libraryBldg.GetBuildingUpgrade(3);
		workerText.text = libraryFeature.assignedWorkers.ToString("n0");
		// Pads with zeros until there are at least ten levels, one for each upgrade index 0 to 9
		// that UpdateBonuses requests.
		while (GM.player.library.upgradeLevels.Count < 10)
		{
			GM.player.library.upgradeLevels.Add(0);
		}
		foreach (LibraryUpgradeSlot upg in libUpgradeSlots)
		{
			upg.LoadUpgrade();
		}
		// Page counts are computed first so the toggle calls below can clamp the current pages
		// against them. Passing true only syncs the visuals and never flips the saved flags.
		GetPageCounts();
		ToggleAdvanceBook(true);
		ToggleUnfoundBooks(true);
		ToggleMaxBooks(true);
		GM.player.library.UpdateBooks(GM);
		UpdateBonuses();
		CheckForNoBookOrCompletedBook();
	}

	/// <summary>
	/// Expects libraryFeature to be set already, since the unlock check dereferences it every
	/// frame.
	/// </summary>
	private void Update()
	{
		if (!libraryFeature.unlocked)
		{
			return;
		}
		// Time adds up only while the game is running, so pauses do not advance study.
		if (GM.gameIsRunning)
		{
			tickTime += Time.deltaTime;
			slowTickTime += Time.deltaTime;
		}
		if(tickTime>=tickPeriod)
		{
			// Passes the actual elapsed tickTime rather than tickPeriod, so the frame overshoot
			// past 29.7 s still counts as study time before the counter is zeroed.
			AdvanceLibraryProgress(tickTime);
			UpdateBonuses();
			StudyBurstTime(tickTime);
			tickTime = 0f;
		}
		if(slowTickTime>= slowTickPeriod)
		{
			CheckForNoBookOrCompletedBook();
			slowTickTime -= slowTickPeriod;
		}
	}

	public void ActivateTab()
	{
		BGMcontroller.Instance.SwapMusic(AudioTrack.library, GM.player.settings.audioVolume);
		Hint hint = GM.player.GetHint(35);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.up, -211, 129, "Welcome to the Library - this is your library level.  Studying books will give you XP and library levels will increase your study speed and award upgrade points.", "Look\nHere", 210);
			hint.CompleteHint();
		}
		UpdateLibraryXpBar();
		DisplayShelves();
		UpdateSelectedHeroBox();
		if (GM.player.GetPurchase(88).purchased > 0)
		{
			advanceBookToggle.gameObject.SetActive(true);
			ToggleAdvanceBook(true);
		}
		else
		{
			advanceBookToggle.gameObject.SetActive(false);
		}
		if(GM.player.library.GetAvailableUpgradePoints(GM)>0)
		{
			GM.GenerateFadingObject(GM.upgPointsFader, libraryIcon, 170, 0, 3, 2);
		}
	}

	/// <summary>
	/// Advances each hero's current book by duration seconds and returns the total chapters gained
	/// across all heroes. For example, one hero going from 12 to 14 chapters and another gaining 1
	/// returns 3.
	/// </summary>
	public int AdvanceLibraryProgress(float duration)
	{
		int chaptersCompleted = 0;
		foreach (Hero hero in GM.player.heroes)
		{ 
			Book heroBook = hero.GetCurrentBook(GM);
			if (heroBook != null)
			{
				int oldChaps = heroBook.chaptersComplete;
				heroBook.MakeStudyProgress(duration, hero, GM);
				chaptersCompleted += heroBook.chaptersComplete - oldChaps;
			}
		}
		UpdateLibraryXpBar();
		return chaptersCompleted;
	}

	/// <summary>
	/// Product of the cached library and global multipliers, the activity factor and the hero's own
	/// speed bonus. For example, 1.2 × 1.1 × 1.25 (studying) × 1.0 gives 1.65.
	/// </summary>
	public double CalculateTotalStudyBonus(Hero hero)
	{
		double baseBonus = 1;
		return (baseBonus * libraryFeatureBonus * globalStudySpeedBonus * DetermineActivityBonus(hero.activity) * hero.GetStudySpeedBonus(GM));
	}

	/// <summary>
	/// Wraps around in both directions. With maxAccountPage 2, going forward from page index 2
	/// returns to 0, and going back from 0 lands on 2. A direction of 0 only refreshes the label
	/// and slots.
	/// </summary>
	public void ChangeAccountShelf(int direction)
	{
		if (direction > 0)
		{
			if (currentAccountShelf >= maxAccountPage)
			{
				currentAccountShelf = 0;
			}
			else
			{
				currentAccountShelf += 1;
			}
		}
		else if (direction < 0)
		{
			if (currentAccountShelf == 0)
			{
				currentAccountShelf = maxAccountPage;
			}
			else
			{
				currentAccountShelf -= 1;
			}
		}
		// The label is one-based, so index 0 of max 2 shows "Page 1 of 3".
		accountShelfNumber.text = "Page " + (currentAccountShelf + 1).ToString() + " of " + (maxAccountPage + 1).ToString();
		UpdateAccountShelf();
	}

	public void ChangeHeroShelf(int direction)
	{
		if (direction > 0)
		{
			if (currentHeroShelf >= maxHeroPage)
			{
				currentHeroShelf = 0;
			}
			else
			{
				currentHeroShelf += 1;
			}
		}
		else if (direction < 0)
		{
			if (currentHeroShelf == 0)
			{
				currentHeroShelf = maxHeroPage;
			}
			else
			{
				currentHeroShelf -= 1;
			}
		}
		heroShelfNumber.text = "Page " + (currentHeroShelf + 1).ToString() + " of " + (maxHeroPage + 1).ToString();
		UpdateHeroShelf();
	}

	/// <summary>
	/// Cycles through the hero list with wrap-around. Any direction that is not positive steps
	/// backward.
	/// </summary>
	public void ChangeSelectedHero(int direction)
	{
		int maxIndex = GM.player.heroes.Count-1;
		if (direction > 0)
		{
			if (selectedHeroIndex == maxIndex)
			{
				selectedHeroIndex = 0;
			}
			else
			{
				selectedHeroIndex += 1;
			}
		}
		else
		{
			if (selectedHeroIndex == 0)
			{
				selectedHeroIndex = maxIndex;
			}
			else
			{
				selectedHeroIndex -= 1;
			}
		}
		selectedHero = GM.player.heroes[selectedHeroIndex];
		UpdateSelectedHeroBox();
		// The hero shelf shows the selected hero's own copies, so it must be redrawn after the
		// selection changes.
		UpdateHeroShelf();
	}

	/// <summary>
	/// Adds a worker only if the fortress has a free one and removes one only if any are assigned.
	/// The bonuses are then recomputed because the worker count feeds DetermineLibraryBonus.
	/// </summary>
	public void ChangeWorkerAmount(int direction)
	{
		if (direction > 0)
		{
			if (GM.player.fortress.GetAvailableWorkers(GM) > 0)
			{
				libraryFeature.AddWorker(GM);
			}
		}
		else
		{
			if (libraryFeature.assignedWorkers > 0)
			{
				libraryFeature.RemoveWorker(GM);
			}
		}
		UpdateSelectedHeroBox();
		workerText.text = libraryFeature.assignedWorkers.ToString("n0");
		UpdateBonuses();
		UpdateSelectedHeroBox();
		// Keeps the fortress screen's worker display for the library building in step with the
		// change made here.
		GM.fortressMgr.GetBuildingSlot(libraryBldg.id).UpdateWorkers();
	}

	/// <summary>
	/// Counts heroes with no book and heroes whose book has reached full mastery. Heroes with
	/// advanceBook set are moved to another book instead of being counted. Alerts are raised from
	/// the two counts.
	/// </summary>
	public void CheckForNoBookOrCompletedBook()
	{
		int idleCount = 0;
		int completeCount = 0;
		foreach (Hero hero in GM.player.heroes)
		{
			// A currentBook id of 0 means no book. A nonzero id with no Book object behind it is
			// also counted as idle.
			if (hero.currentBook == 0)
			{
				idleCount++;
			}
			else
			{
				BookData bookdata = BookDB.GetBookData(hero.currentBook);
				Book book = hero.GetCurrentBook(GM);
				if (book == null)
				{
					idleCount++;
				}
				else if (book.chaptersComplete >= (bookdata.numChapters * 5))
				{
					if (hero.advanceBook)
					{
						Book nextBook = null;
						if (bookdata.type == BookType.account)
						{
							// Account books are replaced first by the free, unmaxed account book
							// with the least progress. Hero.GetBookLowest is the fallback, and the
							// Book it returns is swapped for the library's copy through GetBook by
							// id.
							nextBook = GetLowestProgressAccountBook();
						}
						if (nextBook == null)
						{
							nextBook = hero.GetBookLowest(GM);
							nextBook = GM.player.library.GetBook(nextBook.id);
						}
						if (nextBook != null)
						{
							Debug.Log("Current reader ID of book to switch to: " + nextBook.hero_reader_id.ToString() + " book ID: " + nextBook.id);
							// This overwrites the screen's current selection so that
							// CheckOutOrReturnBook acts on this hero and book.
							// CheckOutOrReturnBook then runs this scan again after the swap.
							selectedBook = nextBook;
							selectedHero = hero;
							CheckOutOrReturnBook();
							GM.PopUpBox("Book Complete", hero.name + " finished studying their current book and started a new one!", 2, Feature.library, "Icons/UI/exclamation");
						}
						else
						{
							GM.PopUpBox("No Available Books", hero.name + " finished studying their current book but there are no available books to switch to!", 3, Feature.library, "Icons/UI/exclamation");
						}
					}
					else
					{
						completeCount++;
					}
				}
			}
		}
		if (idleCount>0)
		{
			libraryFeature.AddAlert(0, idleCount.ToString() + " hero" + CustomFunctions.PluralOrNot(idleCount) + " " + CustomFunctions.IsOrAre(idleCount) + " not studying a book", 30f);
		}
		if (completeCount > 0)
		{
			libraryFeature.AddAlert(0, completeCount.ToString() + " hero" + CustomFunctions.PluralOrNot(completeCount) + " " + CustomFunctions.IsOrAre(completeCount) + " studying a maxed out book", 30f);
		}
		// Alerts on the feature are always added. The menu badge is set only when the libraryAlert
		// setting is on.
		if(GM.player.settings.IsEnabled(SettingType.libraryAlert))
		{
			if (idleCount > 0 || completeCount > 0)
			{
				GM.menuController.SetAlert(Feature.library, 5);
			}
		}
	}

	/// <summary>
	/// Has three outcomes. If the selected hero holds the book, it is returned. If nobody holds it,
	/// the hero's current book is checked in first and this one is assigned. If another hero holds
	/// it, nothing changes. In every case the alerts, detail pane, hero box and both shelves are
	/// refreshed.
	/// </summary>
	public void CheckOutOrReturnBook()
	{
		if (selectedBook.hero_reader_id==selectedHero.id)
		{
			selectedHero.CheckInCurrentBook(GM);
		}
		else if (selectedBook.hero_reader_id == 0)
		{
			if (selectedHero.currentBook > 0)
			{
				selectedHero.CheckInCurrentBook(GM);
			}
			// The book's reader id and the hero's currentBook are both set, so each side can find
			// the other.
			selectedBook.SetReader(selectedHero.id);
			selectedHero.currentBook = selectedBook.id;
		}
		CheckForNoBookOrCompletedBook();
		HideBookDetailPane();
		UpdateSelectedHeroBox();
		ChangeAccountShelf(0);
		ChangeHeroShelf(0);
	}

	/// <summary>
	/// Each activity gives a fixed study factor that is scaled by the activityBonus upgrade. For
	/// example, study is 1.25, and with activityBonus 1.2 it becomes 1.5. Idle heroes get only 0.1
	/// of the rate.
	/// </summary>
	public double DetermineActivityBonus(Activities activity)
	{
		double bonus;
		switch (activity)
		{
			case Activities.idle:
				bonus = 0.1 * activityBonus;
				break;
			case Activities.adventure:
				bonus = 0.25 * activityBonus;
				break;
			case Activities.alchemy:
				bonus = 1.00 * activityBonus;
				break;
			case Activities.apothecary:
				bonus = 1.00 * activityBonus;
				break;
			case Activities.artifacts:
				bonus = 0.6 * activityBonus;
				break;
			case Activities.blessing:
				bonus = 0.7 * activityBonus;
				break;
			case Activities.build:
				bonus = 0.3 * activityBonus;
				break;
			case Activities.dojo:
				bonus = 0.3 * activityBonus;
				break;
			case Activities.dungeonDive:
				bonus = 0.5 * activityBonus;
				break;
			case Activities.expedition:
				bonus = 1.05 * activityBonus;
				break;
			case Activities.forge:
				bonus = 0.6 * activityBonus;
				break;
			case Activities.garden:
				bonus = 0.5 * activityBonus;
				break;
			case Activities.gather:
				bonus = 0.3 * activityBonus;
				break;
			case Activities.liaise:
				bonus = 0.8 * activityBonus;
				break;
			case Activities.maps:
				bonus = 0.7 * activityBonus;
				break;
			case Activities.oozeCollecting:
				bonus = 1.00 * activityBonus;
				break;
			case Activities.research:
				bonus = 0.3 * activityBonus;
				break;
			case Activities.sail:
				bonus = 0.2 * activityBonus;
				break;
			case Activities.study:
				bonus = 1.25 * activityBonus;
				break;
			case Activities.tavern:
				bonus = 1.1 * activityBonus;
				break;
			default:
				bonus = 1.0;
				break;
		}
		return bonus;
	}

	/// <summary>
	/// Combines three parts. The worker multiplier comes first. Then a decaying per-level bonus:
	/// each library level adds 0.025, then 0.02275, and so on, ×0.91 each time, so levels can add
	/// at most about 0.278 in total. Finally the building upgrades add to the sum, and the result
	/// is multiplied by the worker bonus.
	/// </summary>
	public double DetermineLibraryBonus()
	{
		// 1.0 + curves for each upgrade you have
		double baseBonus = 1.0;
		// worker bonus
		double workerBonus = libraryFeature.GetWorkerBonus(0.01, GM);
		if (workerEffUpg.level > 0)
		{
			// Only the part of the worker bonus above 1 is scaled by the upgrade. For example,
			// 1.10 with an effect of 1.5 gives 1.15.
			workerBonus = ((workerBonus - 1.0) * workerEffUpg.effectAmount) + 1.0;
		}
		// main library upgrades
		double bonus = 0.025;
		for (int i = 0; i < libraryFeature.level; i++)
		{
			baseBonus += bonus;
			bonus *= 0.91;
		}
		// upgrades to the library building
		foreach (BuildingUpgrade upg in libraryBldg.buildingUpgrades)
		{
			// The first level of each building upgrade adds nothing here. Level 6 adds 5 × 0.004 =
			// 0.02.
			if (upg.level > 1)
			{
				// baseline bonus to studying is 0.004 per level
				baseBonus += (upg.level - 1) * 0.004;
			}
		}
		return (baseBonus * workerBonus);
	}

	/// <summary>
	/// Makes sure a hero is selected before the hero shelf reads that hero's books, then redraws
	/// both shelves in place.
	/// </summary>
	public void DisplayShelves()
	{
		if (selectedHero == null)
		{
			selectedHero = GM.player.heroes[0];
		}
		ChangeAccountShelf(0);
		ChangeHeroShelf(0);
	}

	/// <summary>
	/// Counts discovered account books with at least numStars × numChapters chapters complete. With
	/// numStars 0, every discovered account book counts. Undiscovered ones never count.
	/// </summary>
	public int GetAccountBookCompletion(int numStars)
	{
		int completions = 0;
		foreach(int id in BookDB.GetBookList(BookType.account))
		{
			Book book = GM.player.library.GetBook(id);
			if (book != null)
			{
				BookData data = BookDB.GetBookData(id);
				if (book.chaptersComplete >= (data.numChapters * numStars))
				{
					completions++;
				}
			}
		}
		return completions;
	}

	/// <summary>
	/// Cube-root growth on library level. Level 8 gives about 1 + (2 − 1) / 2 = 1.5, and level 27
	/// gives about 2.0. Levels of 1 or below give 1.
	/// </summary>
	public double GetLibraryMult()
	{
		if (libraryFeature.level <= 1)
		{
			return 1;
		}
		return 1.0 + ((System.Math.Pow(libraryFeature.level, 0.3333) - 1.0) / 2);
	}

	/// <summary>
	/// Picks an account-range book (id below 500) that no hero holds and that is not maxed, with
	/// the fewest chapters complete. On ties the earlier book in the list wins. It returns null if
	/// none qualify.
	/// </summary>
	public Book GetLowestProgressAccountBook()
	{
		Book lowestBook = null;
		// Only books with fewer than 999 chapters complete can be chosen.
		int lowest = 999;
		foreach (Book book in GM.player.library.books)
		{
			if (book.id<500)
			{
				if (book.hero_reader_id <= 0)
				{
					if (!book.IsMaxed())
					{
						if (book.chaptersComplete<lowest)
						{
							lowest = book.chaptersComplete;
							lowestBook = book;
						}
					}
				}
			}	
		}
		return lowestBook;
	}

	/// <summary>
	/// Counts the books each shelf will show under the current hide flags and derives the last page
	/// index from each count. It needs selectedHero, because a hero book's maxed state is judged on
	/// that hero's copy.
	/// </summary>
	public void GetPageCounts()
	{
		int accountCount = 0;
		int heroCount = 0;
		foreach (int id in BookDB.GetBookList(BookType.hero))
		{
			if( GM.player.library.GetBook(id)==null)
			{
				if (!GM.player.library.hideUnfoundBooks)
				{
					heroCount++;	
				}
			}
			else
			{
				if (selectedHero.GetBook(id).IsMaxed() && GM.player.library.hideMaxedBooks)
				{
					continue;
				}
				heroCount++;
			}
		}
		foreach (int id in BookDB.GetBookList(BookType.account))
		{
			Book gmbook = GM.player.library.GetBook(id);
			if(gmbook==null)
			{
				if (!GM.player.library.hideUnfoundBooks)
				{
					accountCount++;
				}
			}
			else
			{
				if (gmbook.IsMaxed() && GM.player.library.hideMaxedBooks)
				{
					continue;
				}
				accountCount++;
			}
		}
		// Counts of 0 or 1 are raised to 2, which still gives a last page of 0, so at least one
		// page always shows.
		if (accountCount <= 1)
		{
			accountCount = 2;
		}
		if(heroCount<=1)
		{
			heroCount = 2;
		}
		// The last page index is (count − 1) / slots, rounded down. With 12 slots, 25 books give
		// index 2 (three pages), and 24 books give index 1.
		maxAccountPage = System.Convert.ToInt32(System.Math.Floor((float)(accountCount - 1) / accountBookSlots.Length));
		maxHeroPage = System.Convert.ToInt32(System.Math.Floor((float)(heroCount - 1) / heroBookSlots.Length));
	}

	public void HideBookDetailPane()
	{
		CustomFunctions.HideObject(detailsPane, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
	}

	/// <summary>
	/// Sets the next burst about one day away (86,400 s), minus any leftover time. If leftover time
	/// would make the timer negative, it is set to 60 s instead.
	/// </summary>
	public void ResetStudyBurstTime(float leftoverTime)
	{
		GM.player.library.studyBurstTimer = 1440f * 60f - leftoverTime;
		if (GM.player.library.studyBurstTimer < 0f)
		{
			GM.player.library.studyBurstTimer = 60f;
		}
	}

	/// <summary>
	/// Fills the detail pane for selectedBook and selectedData. If the book is checked out, its
	/// stats come from the reading hero rather than the selected hero. Hero-type books use that
	/// hero's personal copy.
	/// </summary>
	public void ShowBookDetailPanel()
	{
		CustomFunctions.ShowObject(detailsPane, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		int stars;
		double bonus;
		Book book = selectedBook;
		Hero hero = selectedHero;
		// check whether hero book or account book
		if (selectedBook.hero_reader_id > 0)
		{
			hero = GM.player.GetHero(selectedBook.hero_reader_id);
		}
		if (selectedData.type == BookType.hero)
		{		
			book = hero.GetBook(selectedData.id);
		}
		// The current chapter requirement is set before it is read below for the bar and the time
		// estimate.
		book.SetRequired(GM);
		detailsChaptersComplete.text = book.chaptersComplete.ToString("n0");
		stars = book.DetermineMasteryStars();
		bonus = book.DetermineBonus(GM);	
		// This is the progress still needed in the current chapter, not a count of chapters.
		double chaptersLeft = book.currentChapterRequired - book.currentChapterProgress;
		if (stars >= 5)
		{
			CustomFunctions.SetExpBar(detailsChapterProgress, 0, 1, 1, true, true);
		}
		else
		{
			CustomFunctions.SetExpBar(detailsChapterProgress, 0, book.currentChapterRequired, book.currentChapterProgress, true, true);
		}
		detailsImage.sprite = selectedData.bookImage;
		detailsTitle.text = selectedData.name;
		detailsTotalChapters.text = selectedData.numChapters.ToString() + " chapters";
		detailsFlavorText.text = selectedData.flavorText;
		detailsBonusImage.sprite = CustomFunctions.GetGlobalModIcon(selectedData.bonusType);
		detailsBonusDescription.text = CustomFunctions.GetGlobalModDescription(selectedData.bonusType);
		// Remaining progress divided by the hero's total study multiplier. For example, 300
		// remaining at 1.5× gives an estimate of 200 seconds.
		double timetilnext = chaptersLeft / CalculateTotalStudyBonus(hero);
		if (stars < 5)
		{
			chapterCompleteTime.text = "~" + DisplayConversions.FormatTime_D_H_M_S((float)timetilnext, 2);
		}
		else
		{
			chapterCompleteTime.text = "Book is complete!";		
		}
		if (selectedData.modType == ModType.flat)
		{
			// ToString("n0") writes only a minus sign, so the plus sign for non-negative flat
			// bonuses is added by hand.
			if(bonus>=0)
			{
				detailsBonusValue.text = "+" + bonus.ToString("n0");
			}
			else
			{
				detailsBonusValue.text = bonus.ToString("n0");
			}
		}
		else
		{
			switch (selectedData.upgradeDisplayType)
			{
				case UpgradeDisplayType.percent:
					detailsBonusValue.text = DisplayConversions.Percentage(bonus);
					break;
				case UpgradeDisplayType.xMultiplier:
					detailsBonusValue.text = DisplayConversions.Xmult(bonus, 2);
					break;
				case UpgradeDisplayType.reduxPercent:
					// Reduction bonuses are shown as the reciprocal. A bonus of 1.25 is displayed
					// as 0.8 through Percentage.
					detailsBonusValue.text = DisplayConversions.Percentage(1.0 / bonus);
					break;
				case UpgradeDisplayType.time:
					detailsBonusValue.text = DisplayConversions.FormatTime_D_H_M_S((float)bonus, 2);
					break;
				default:
					break;
			}
		}
		int i;
		// The first stars icons are shown and the rest are made transparent. This assumes stars
		// never exceeds masteryStars.Length.
		for (i = 0; i < stars; i++)
		{
			masteryStars[i].color = Color.white;
		}
		for (; i<masteryStars.Length; i++)
		{
			masteryStars[i].color = Color.clear;
		}
		// The button text and state follow who holds the book. It reads "Return" only for the
		// selected hero's own book, and it is disabled when another hero holds it.
		if (selectedBook.hero_reader_id==0)
		{
			if (selectedHero.currentBook == 0)
			{
				checkOutButtonText.text = "Check Out";
			}
			else
			{
				checkOutButtonText.text = "Return current book & check this out";
			}
			detailsAvatar.gameObject.SetActive(false);
			checkOutReturnButton.interactable = true;
		}
		else
		{
			detailsAvatar.gameObject.SetActive(true);
			detailsAvatar.sprite = Resources.Load<Sprite>("Avatars/" + GM.player.GetHero(selectedBook.hero_reader_id).avatar);
			if(selectedHero.id==selectedBook.hero_reader_id)
			{
				checkOutReturnButton.interactable = true;
				checkOutButtonText.text = "Return";
			}
			else
			{
				checkOutReturnButton.interactable = false;
				checkOutButtonText.text = "Can't Check Out!";
			}
		}
		Hint hint = GM.player.GetHint(36);
		if (!hint.completed)
		{
			GM.GenerateHintBox(ArrowDirection.downLeft, 45, -121, "On this screen you can see what the bonus is, who has the book checked out, and what the progress is.  You can also click down here to check it in or out.", "Look\nHere", 0);
			hint.CompleteHint();
		}
	}

	/// <summary>
	/// Runs only once the burst upgrade is bought. The shared timer counts down by tick durations,
	/// and when it reaches zero or below it is reset. Each hero then rolls a random value from 0 to
	/// 1 against the upgrade's effect amount, and every winner gets 3,600 s of progress on their
	/// current book.
	/// </summary>
	public void StudyBurstTime(float duration)
	{
		if (burstUpg.level > 0)
		{
			float leftoverTime = 0f;
			if (GM.player.library.studyBurstTimer > duration)
			{
				leftoverTime = duration - GM.player.library.studyBurstTimer;
			}
			else
			{
				GM.player.library.studyBurstTimer -= duration;
			}
			GM.player.library.studyBurstTimer -= duration;
			if (GM.player.library.studyBurstTimer <= 0f)
			{
				ResetStudyBurstTime(leftoverTime);
				double chance = burstUpg.effectAmount;
				foreach (Hero hero in GM.player.heroes)
				{
					if (((double)CustomFunctions.GetRandomNumberNonScum(GM, 0, 1)) < chance)
					{
						Book book = hero.GetCurrentBook(GM);
						if (book != null)
						{
							book.MakeStudyProgress(3600, hero, GM);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// With initialSet true, the hero's saved flag is pushed into the toggle without firing its
	/// change event, so the UI callback does not write back. With false, which is the toggle's own
	/// callback, the toggle state is stored on the hero.
	/// </summary>
	public void ToggleAdvanceBook(bool initialSet)
	{
		if(initialSet)
		{
			advanceBookToggle.SetIsOnWithoutNotify(selectedHero.advanceBook);
			return;
		}
		selectedHero.advanceBook = advanceBookToggle.isOn;
	}

	/// <summary>
	/// The panel is filled only when it opens. The first hero's activity list decides which
	/// activities are unlocked, unlocked ones fill icon slots from the front, and the leftover
	/// slots are hidden. overlayOpen is flipped at the end for both branches.
	/// </summary>
	public void ToggleOverlay()
	{
		if (overlayOpen)
		{
			CustomFunctions.HideObject(overlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
		}
		else
		{
			CustomFunctions.ShowObject(overlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
			studyingHeroesText.text = GM.heroMgr.GetParty(Activities.study).heroes.Count.ToString();
			UpdateBonuses();
			overlayUpgPointsText.text = GM.player.library.GetAvailableUpgradePoints(GM).ToString();
			UpdateUpgradeSlots();
			int i = 0;
			foreach(Activity act in GM.player.heroes[0].activityProgress)
			{
				if(act.IsActivityUnlocked(GM))
				{ 
					activityImages[i].gameObject.SetActive(true);
					activityImages[i].sprite = Resources.Load<Sprite>("Icons/Activities/" + act.activity.ToString());
					// The tooltip is keyed by the random image name assigned in Awake.
					GM.tooltipPopup.tooltips[activityImages[i].name] = "<size=24>" + DisplayConversions.ActivityName(act.activity) + "</size>";
					activityMultText[i].text = DisplayConversions.Xmult(DetermineActivityBonus(act.activity), 2);
					i++;
				}
			}
			for(; i< activityImages.Length; i++)
			{
				activityImages[i].gameObject.SetActive(false);
			}
		}
		overlayOpen = !overlayOpen;
	}

	/// <summary>
	/// Walks the account book list in BookDB order with the same visibility rules as GetPageCounts.
	/// count tracks visible books, and slots start filling once count reaches page × 12. For
	/// example, page 1 skips the first 12 visible books and shows the 13th to 24th.
	/// </summary>
	public void UpdateAccountShelf()
	{
		int idToStart = currentAccountShelf * 12;
		int count = 0;
		int bookSlotUponPage = 0;
		foreach(int id in BookDB.GetBookList(BookType.account))
		{
			Book gmbook = GM.player.library.GetBook(id);
			if (gmbook == null)
			{
				if (!GM.player.library.hideUnfoundBooks)
				{
					if (count >= idToStart)
					{
						accountBookSlots[bookSlotUponPage].LoadSlot(id, GM);
						bookSlotUponPage++;
					}
					count++;
				}
			}
			else
			{
				if (gmbook.IsMaxed())
				{
					if (!GM.player.library.hideMaxedBooks)
					{
						if (count >= idToStart)
						{
							accountBookSlots[bookSlotUponPage].LoadSlot(id, GM);
							bookSlotUponPage++;
						}
						count++;
					}
				}
				else
				{
					if (count >= idToStart)
					{
						accountBookSlots[bookSlotUponPage].LoadSlot(id, GM);
						bookSlotUponPage++;
					}
					count++;
				}
			}
			// Stops once all 12 slots are filled. The loop below hides the unused slots on a short
			// last page.
			if (bookSlotUponPage >= 12)
			{
				break;
			}
		}
		for (; bookSlotUponPage < 12; bookSlotUponPage++)
		{
			accountBookSlots[bookSlotUponPage].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Same paging as the account shelf, except that maxed state is taken from the selected hero's
	/// own copy while discovery is taken from the library copy.
	/// </summary>
	public void UpdateHeroShelf()
	{
		int idToStart = currentHeroShelf * 12;
		int count = 0;
		int bookSlotUponPage = 0;
		foreach (int id in BookDB.GetBookList(BookType.hero))
		{
			Book gmbook = GM.player.library.GetBook(id);
			Book herobook = selectedHero.GetBook(id);
			if (gmbook == null)
			{
				if (!GM.player.library.hideUnfoundBooks)
				{
					if (count >= idToStart)
					{
						heroBookSlots[bookSlotUponPage].LoadSlot(id, GM);
						bookSlotUponPage++;
					}
					count++;
				}
			}
			else
			{
				if (herobook.IsMaxed())
				{
					if (!GM.player.library.hideMaxedBooks)
					{
						if (count >= idToStart)
						{
							heroBookSlots[bookSlotUponPage].LoadSlot(id, GM);
							bookSlotUponPage++;
						}
						count++;
					}
				}
				else
				{
					if (count >= idToStart)
					{
						heroBookSlots[bookSlotUponPage].LoadSlot(id, GM);
						bookSlotUponPage++;
					}
					count++;
				}
			}
			if (bookSlotUponPage >= 12)
			{
				break;
			}
		}
		for (; bookSlotUponPage < 12; bookSlotUponPage++)
		{
			heroBookSlots[bookSlotUponPage].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows each multiplier on its own line plus their product, which is the same formula as
	/// CalculateTotalStudyBonus. It uses the cached library and global values from the last
	/// UpdateBonuses.
	/// </summary>
	public void UpdateSelectedHeroBox()
	{
		heroImage.sprite = Resources.Load<Sprite>("Avatars/" + selectedHero.avatar);
		heroClassImage.sprite = Resources.Load<Sprite>("Icons/Classes/" + selectedHero.currentClass.id);
		Book book = selectedHero.GetCurrentBook(GM);
		if (book != null)
		{
			BookData bookdata = BookDB.GetBookData(book.id);
			currentBook.sprite = bookdata.bookImage;
		}
		else
		{
			currentBook.sprite = Resources.Load<Sprite>("Icons/UI/NotFound");
		}
		currentActivity.sprite = Resources.Load<Sprite>("Icons/Activities/" + selectedHero.activity);
		// This local variable hides the activityBonus field. The field is still applied inside
		// DetermineActivityBonus.
		double activityBonus = DetermineActivityBonus(selectedHero.activity);
		double heroBonus = selectedHero.GetStudySpeedBonus(GM);
		double totalStudyBonus = activityBonus * heroBonus * libraryFeatureBonus * globalStudySpeedBonus;
		activityMult.text = activityBonus.ToString("n2") + "x";
		heroMult.text = heroBonus.ToString("n2") + "x";
		libraryMult.text = libraryFeatureBonus.ToString("n2") + "x";
		globalMult.text = globalStudySpeedBonus.ToString("n2") + "x";
		studyRate.text = totalStudyBonus.ToString("n2") + "x";
		// The toggle is resynced with the newly shown hero only while it is visible.
		if (GM.player.GetPurchase(88).purchased > 0)
		{
			ToggleAdvanceBook(true);
		}
	}

	/// <summary>
	/// For hero-type books, selectedBook becomes the library copy, which carries the reader id.
	/// ShowBookDetailPanel then reads that reader's own copy for progress. Account books use the
	/// hero's Book directly.
	/// </summary>
	public void ShowCurrentHeroBookDetails()
	{
		Book book = selectedHero.GetCurrentBook(GM);
		if (book!=null)
		{
			selectedData = BookDB.GetBookData(book.id);
			if (selectedData.type == BookType.hero)
			{
				selectedBook = GM.player.library.GetBook(selectedData.id);
			}
			else
			{
				selectedBook = book;
			}
			ShowBookDetailPanel();
		}
	}

	/// <summary>
	/// Flips the saved flag unless justVisualUpdate is true. It then recounts pages and pulls the
	/// current pages back within range, since hiding books can shrink the page count. The shelves
	/// are redrawn and the checkbox is synced without firing its event.
	/// </summary>
	public void ToggleMaxBooks(bool justVisualUpdate=false)
	{
		if (!justVisualUpdate)
		{
			GM.player.library.hideMaxedBooks = !GM.player.library.hideMaxedBooks;
		}
		GetPageCounts();
		if (currentAccountShelf > maxAccountPage)
		{
			currentAccountShelf = maxAccountPage;
		}
		UpdateAccountShelf();
		if (currentHeroShelf > maxHeroPage)
		{
			currentHeroShelf = maxHeroPage;
		}
		UpdateHeroShelf();
		hideMaxToggle.SetIsOnWithoutNotify(GM.player.library.hideMaxedBooks);
	}

	public void ToggleUnfoundBooks(bool justVisualUpdate = false)
	{
		if (!justVisualUpdate)
		{
			GM.player.library.hideUnfoundBooks = !GM.player.library.hideUnfoundBooks;
		}
		GetPageCounts();
		if (currentAccountShelf > maxAccountPage)
		{
			currentAccountShelf = maxAccountPage;
		}
		UpdateAccountShelf();
		if (currentHeroShelf > maxHeroPage)
		{
			currentHeroShelf = maxHeroPage;
		}
		UpdateHeroShelf();
		hideUndiscoveredToggle.SetIsOnWithoutNotify(GM.player.library.hideUnfoundBooks);
	}

	/// <summary>
	/// Recomputes every cached multiplier and writes them to the overlay, one value per line. The
	/// bonuses used by study ticks and the hero box change only when this runs.
	/// </summary>
	public void UpdateBonuses()
	{
		libraryFeatureBonus = DetermineLibraryBonus();
		// The global study-speed modifier, library upgrade 0 and, once bought, the building's
		// speed upgrade are multiplied together.
		globalStudySpeedBonus = GM.GetGlobalModValue(GlobalModTypes.studySpeed) * GM.player.library.GetUpgradeValue(0);
		if (studySpeedUpg.level > 0)
		{
			globalStudySpeedBonus *= studySpeedUpg.effectAmount;
		}
		globalStudyEffectBonus = GM.GetGlobalModValue(GlobalModTypes.studyEffect);
		mastery0Bonus = GM.player.library.GetUpgradeValue(1);
		mastery1Bonus = GM.player.library.GetUpgradeValue(2);
		mastery2Bonus = GM.player.library.GetUpgradeValue(3);
		mastery3Bonus = GM.player.library.GetUpgradeValue(4);
		mastery4Bonus = GM.player.library.GetUpgradeValue(5);
		masteryEffBonus = GM.player.library.GetUpgradeValue(6);
		masterySpeedBonus = GM.player.library.GetUpgradeValue(7);
		activityBonus = GM.player.library.GetUpgradeValue(8);
		libXpBonus = GM.player.library.GetUpgradeValue(9) * GM.GetGlobalModValue(GlobalModTypes.libraryXpBoost);
		// The line order here fixes which overlay row each value lands on. The final row shows
		// discovered books against the whole BookDB list.
		overlayBonusesText.text = DisplayConversions.Xmult(globalStudySpeedBonus, 2) + "\n" +
			DisplayConversions.Xmult(mastery0Bonus, 2) + "\n" +
			DisplayConversions.Xmult(mastery1Bonus, 2) + "\n" +
			DisplayConversions.Xmult(mastery2Bonus, 2) + "\n" +
			DisplayConversions.Xmult(mastery3Bonus, 2) + "\n" +
			DisplayConversions.Xmult(mastery4Bonus, 2) + "\n" +
			masteryEffBonus.ToString("n2") + "\n" +
			DisplayConversions.Xmult(masterySpeedBonus, 2) + "\n" +
			DisplayConversions.Xmult(activityBonus, 2) + "\n" +
			DisplayConversions.Xmult(libXpBonus, 2) + "\n" +
			DisplayConversions.Xmult(globalStudyEffectBonus, 2) + "\n" +
			GM.player.library.books.Count.ToString() + " of " + BookDB.GetBookList(BookType.all).Count.ToString();
	}

	public void UpdateLibraryXpBar()
	{
		libraryLevelText.text = libraryFeature.level.ToString("n0");
		libraryXpBar.value = libraryFeature.GetXpPercentage();
		libraryXpText.text = libraryFeature.GetXpString();
	}

	/// <summary>
	/// Re-checks every overlay upgrade slot so their enabled state follows the current upgrade
	/// points.
	/// </summary>
	public void UpdateUpgradeSlots()
	{
		foreach (LibraryUpgradeSlot upg in libUpgradeSlots)
		{
			upg.CheckEnable();
		}
	}
}
