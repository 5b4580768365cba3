/*
 * Fills one library book slot from the book's data and the player's library. A book that isn't
 * found shows as a black, unclickable silhouette with masked text. A known book shows chapter
 * progress, up to five mastery stars, the hero reading it and a tooltip. Hero-type books take
 * their progress from the hero selected in the library manager, other books from the account copy.
 * A click sends the account book and its data to the library manager.
 */
using GameAnalyticsSDK;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BookSlot : MonoBehaviour
{
    public GameManager GM;
    public Book playerLevelBook;
    public Book accountLevelBook;
    public BookData data;
    public Image bookImage;
    public Image heroImage;
    public TextMeshProUGUI chapterText;
    public Transform complete;
    public Image[] masteryStars;

    public void LoadSlot(int id, GameManager GM) {
        gameObject.SetActive(true);
        this.GM = GM;
        data = BookDB.GetBookData(id);
        bookImage.sprite = data.bookImage;
        accountLevelBook = GM.player.library.GetBook(data.id);
        // A null account book means the player doesn't have it; the early return skips all
        // progress display.
        if (accountLevelBook == null) {
            complete.gameObject.SetActive(false);
            chapterText.text = "-";
            bookImage.color = Color.black;
            bookImage.GetComponent<Button>().interactable = false;
            GM.tooltipPopup.tooltips[bookImage.name] = "????????";
            heroImage.color = Color.clear;
            for (int j = 0; j < 5; j++) {
                masteryStars[j].color = Color.clear;
            }
            return;
        }
        bookImage.color = Color.white;
        bookImage.GetComponent<Button>().interactable = true;
        int mastery;
        if (data.type == BookType.hero) {
            // Hero books keep progress per hero, so the selected hero's copy supplies the stars
            // and chapters.
            playerLevelBook = GM.libraryMgr.selectedHero.GetBook(id);
            mastery = playerLevelBook.DetermineMasteryStars();
            chapterText.text = playerLevelBook.chaptersComplete.ToString("n0");
        }
        else {  
            playerLevelBook = null;
            mastery = accountLevelBook.DetermineMasteryStars();
            chapterText.text = accountLevelBook.chaptersComplete.ToString("n0");
        }
        
        // At five stars the complete mark replaces the chapter count.
        if (mastery == 5) {
            complete.gameObject.SetActive(true);
            chapterText.text = "";
        }
        else {
            complete.gameObject.SetActive(false);
        }

        int i;
        // Stars up to the mastery count are lit and the rest cleared; for example, mastery 3
        // lights stars 0 to 2 and clears 3 and 4.
        for (i = 0; i < mastery; i++) {
            masteryStars[i].color = Color.white;
        }
        for (; i < 5; i++) {
            masteryStars[i].color = Color.clear;
        }

        // A reader id of 0 means no hero is reading this book.
        if (accountLevelBook.hero_reader_id == 0) heroImage.color = Color.clear;
        else {
            heroImage.color = Color.white;
            heroImage.sprite = Resources.Load<Sprite>("Avatars/" + GM.player.GetHero(accountLevelBook.hero_reader_id).avatar);
        }
        GM.tooltipPopup.tooltips[bookImage.name] = "<u>" + data.name + "</u>\n" + CustomFunctions.GetGlobalModDescription(data.bonusType);
    }

    public void ShowBookDetails() {
        GM.libraryMgr.selectedBook = accountLevelBook;
        GM.libraryMgr.selectedData = data;
        GM.libraryMgr.ShowBookDetailPanel();
    }
}
