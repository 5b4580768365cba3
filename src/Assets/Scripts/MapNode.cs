/*
 * Drives one world's node on the map selection screen: that world's overworld, dungeon and secret
 * maps, or on other pages a single tunnel or infinity map. LoadMaps, LoadTunnelMap and
 * LoadInfinityMap fetch Map objects, call GetData on them, and hide the node or lock buttons
 * according to the unlocked and currentlyAvailable flags. SelectMap enlarges the chosen map image
 * and asks mapSelectionMgr to show its details. Before that it shrinks this node's previous
 * choice, or shrinks every other node when adventureMgr's selected map belongs to a different
 * world. selectedMap records which image is enlarged, and ShrinkCurrent reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapNode : MonoBehaviour
{
    public GameManager GM;
    public Transform mapNode;
    public Image destinationCirle;
    /// <summary>
    /// Which of this node's maps is enlarged. MapType.none means none is, and SelectMap then grows
    /// the destination circle back in.
    /// </summary>
    public MapType selectedMap;
    public int world;

    [Header("Map Nodes")]
    public Image overworldImage;
    public Map overworldMap;
    public Image dungeonImage;
    public Map dungeonMap;
    public Image dungeonLockImage;
    public Button dungeonButton;
    public Image secretImage;
    public Map secretMap;
    public Image secretLockImage;
    public Button secretButton;
    public Image defaultButton;
    public TMP_Text defaultButtonText;

    [Header("Tunnel Page Only")]
    public Image tunnelImage;
    public Map tunnelMap;
    public Button tunnelButton;

    [Header("Infinity Page Only")]
    public Image infinityImage;
    public Map infinityMap;
    public Button infinityButton;

    [Header("Misc")]
    public bool nodeSelected;
    public bool loadDetailsOnLeft;
    public TextMeshProUGUI worldLevelText;
    public TextMeshProUGUI worldNameText;

    public Transform notAvailableText;

    /// <summary>
    /// mapLevel serves as the world number: the header text, the world name lookup and all three
    /// GetMap calls use it.
    /// </summary>
    public void LoadMaps(int mapLevel)
    {
        worldLevelText.text = "World " + mapLevel.ToString();
        worldNameText.text = MapDB.GetWorldName(mapLevel);

        overworldMap = GM.player.maps.GetMap(MapType.overworld, mapLevel);
        // A missing or locked overworld map hides the whole node and returns before the dungeon
        // and secret maps are looked up. Those fields keep whatever they held before.
        if (overworldMap == null)
        {
            mapNode.gameObject.SetActive(false);
            return;
        }
        else
        {
            // UpdateDefaultButton reads overworldMap.mapLevel, so it has to come after the null
            // check above.
            UpdateDefaultButton();
            overworldMap.GetData();
            if (overworldMap.unlocked)
            {
                mapNode.gameObject.SetActive(true);
            }
            else
            {
                mapNode.gameObject.SetActive(false);
                return;
            }
        }

        // A missing dungeon map is shown the same way as a locked one: lock image on and button
        // off.
        dungeonMap = GM.player.maps.GetMap(MapType.dungeon, mapLevel);
        if (dungeonMap == null)
        {
            dungeonButton.interactable = false;
            dungeonLockImage.gameObject.SetActive(true);
        }
        else
        {
            dungeonMap.GetData();
            if (dungeonMap.unlocked)
            {
                dungeonLockImage.gameObject.SetActive(false);
                dungeonButton.interactable = true;
            }
            else
            {
                dungeonButton.interactable = false;
                dungeonLockImage.gameObject.SetActive(true);
            }
        }

        secretMap = GM.player.maps.GetMap(MapType.secret, mapLevel);
        if (secretMap == null)
        {
            secretButton.interactable = false;
            secretLockImage.gameObject.SetActive(true);
        }
        else
        {
            secretMap.GetData();
            // Secret maps pass two gates. unlocked controls the lock image, and
            // data.currentlyAvailable controls only the button, so an unlocked but unavailable
            // secret shows no lock yet cannot be clicked.
            if (!secretMap.unlocked)
            {
                secretButton.interactable = false;
                secretLockImage.gameObject.SetActive(true);
            }
            else
            {
                secretLockImage.gameObject.SetActive(false);
                if (!secretMap.data.currentlyAvailable)
                {
                    secretButton.interactable = false;
                    return;
                }
                secretButton.interactable = true;
            }
        }
    }

    /// <summary>
    /// The checks run in this order: null map, then null data after GetData, then locked. Any one
    /// of them hides the node. A visible node whose tunnel is not currently available keeps the
    /// button off and shows notAvailableText.
    /// </summary>
    public void LoadTunnelMap(Map tunnel)
    {
        tunnelMap = tunnel;
        if (tunnelMap == null)
        {
            mapNode.gameObject.SetActive(false);
            return;
        }        
        
        tunnelMap.GetData();
        if (tunnelMap.data == null)
        {
            mapNode.gameObject.SetActive(false);
            return;
        }

        if (!tunnelMap.unlocked)
        {
            mapNode.gameObject.SetActive(false);
            return;
        }

        mapNode.gameObject.SetActive(true);
        if (!tunnelMap.data.currentlyAvailable)
        {
            tunnelButton.interactable = false;
            notAvailableText.gameObject.SetActive(true);
        }
        else
        {
            if (notAvailableText != null)
            {
                notAvailableText.gameObject.SetActive(false);
            }

            tunnelButton.interactable = true;
        }
    }

    /// <summary>
    /// Hides the node when the map is null or locked. Otherwise it shows the node and lets
    /// data.currentlyAvailable decide between an enabled button and notAvailableText.
    /// </summary>
    public void LoadInfinityMap(Map infinityPortal)
    {
        infinityMap = infinityPortal;
        if (infinityMap == null)
        {
            mapNode.gameObject.SetActive(false);
            return;
        }

        infinityMap.GetData();
        if (!infinityMap.unlocked)
        {
            mapNode.gameObject.SetActive(false);
            return;
        }

        mapNode.gameObject.SetActive(true);
        if (!infinityMap.data.currentlyAvailable)
        {
            infinityButton.interactable = false;
            notAvailableText.gameObject.SetActive(true);
        }
        else
        {
            notAvailableText.gameObject.SetActive(false);
            infinityButton.interactable = true;
        }
    }

    /// <summary>
    /// Takes the MapType as an int and casts it. Picking the map that is already enlarged returns
    /// at once, so no tween restarts.
    /// </summary>
    public void SelectMap(int type)
    {
        MapType myType = (MapType)type;
        if (myType == selectedMap) { return; }

        // Coming from no selection, the destination circle scales back to full size; ShrinkAll is
        // what scales it to zero.
        if (selectedMap == MapType.none)
        {
            LeanTween.scale(destinationCirle.gameObject, new Vector3(1f, 1f, 1f), .33f).setEase(LeanTweenType.easeInOutBounce);
        }
        // When adventureMgr's selection is in another world, every other node is shrunk and reset
        // to none, so only this world shows a selection. Otherwise only this node's previous
        // choice is shrunk.
        if (GM.adventureMgr.selectedMap == null)
        {
            ShrinkCurrent();
        }
        else if (GM.adventureMgr.selectedMap.mapLevel != overworldMap.mapLevel)
        {
            foreach (MapNode node in GM.mapSelectionMgr.mapNodes)
            {
                if (node != this)
                {
                    node.ShrinkAll();
                    node.selectedMap = MapType.none;
                }
            }
        }
        else
        {
            ShrinkCurrent();
        }

        // The chosen image grows to 1.5x in x and y over .33 s; ShrinkCurrent brings it back to 1x
        // over .25 s.
        Vector3 newScale = new Vector3(1.5f, 1.5f, 1f);
        switch (myType)
        {
            case MapType.overworld:
                GM.mapSelectionMgr.ShowMapDetails(overworldMap, loadDetailsOnLeft);
                LeanTween.scale(overworldImage.gameObject, newScale, .33f).setEase(LeanTweenType.easeInOutBounce);
                break;
            case MapType.dungeon:
                GM.mapSelectionMgr.ShowMapDetails(dungeonMap, loadDetailsOnLeft);
                LeanTween.scale(dungeonImage.gameObject, newScale, .33f).setEase(LeanTweenType.easeInOutBounce);
                break;
            case MapType.secret:
                GM.mapSelectionMgr.ShowMapDetails(secretMap, loadDetailsOnLeft);
                LeanTween.scale(secretImage.gameObject, newScale, .33f).setEase(LeanTweenType.easeInOutBounce);
                break;
        }

        // Loads the sprite at Maps/Nodes/ followed by the enum name and the world level, e.g.
        // Maps/Nodes/dungeon3 for the dungeon of world 3. Resources.Load returns null when no
        // asset exists at that path.
        destinationCirle.sprite = Resources.Load<Sprite>("Maps/Nodes/" + myType.ToString() + overworldMap.mapLevel.ToString());
        // Set after the switch so that the next SelectMap call shrinks the right image through
        // ShrinkCurrent.
        selectedMap = myType;
    }

    public void SelectInfinity()
    {
        GM.mapSelectionMgr.ShowMapDetails(infinityMap, loadDetailsOnLeft);
    }

    public void SelectTunnel()
    {
        GM.mapSelectionMgr.ShowMapDetails(tunnelMap, loadDetailsOnLeft);
    }

    /// <summary>
    /// Works as a toggle. Clicking the current default world clears defaultOverworld to 0 and
    /// raises general alert 2; clicking any other world makes it the default and clears that alert.
    /// </summary>
    public void SetAsDefault()
    {
        if (GM.player.maps.defaultOverworld == overworldMap.mapLevel)
        {
            GM.player.maps.defaultOverworld = 0;
            Debug.Log("Adding general alert 2");
            GM.overviewMgr.AddGeneralAlert(2, "You don't have a default map set!", 999f);
        }
        else
        {
            GM.player.maps.defaultOverworld = overworldMap.mapLevel;
            GM.overviewMgr.ClearGeneralAlert(2);
        }

        // Refreshes the default buttons across mapSelectionMgr, not just this node's, so the
        // previous default world's button can change too.
        GM.mapSelectionMgr.UpdateDefaultButtons();
    }

    public void ShrinkAll()
    {
        ShrinkCurrent();
        LeanTween.scale(destinationCirle.gameObject, new Vector3(0f, 0f, 0f), .33f).setEase(LeanTweenType.easeInOutBounce);
    }

    /// <summary>
    /// Scales only the image named by selectedMap back to 1x; with none selected, nothing happens.
    /// selectedMap itself is left unchanged.
    /// </summary>
    public void ShrinkCurrent()
    {
        Vector3 newScale = new Vector3(1f, 1f, 1f);
        switch (selectedMap)
        {
            case MapType.overworld:
                LeanTween.scale(overworldImage.gameObject, newScale, .25f).setEase(LeanTweenType.easeInBounce);
                break;
            case MapType.dungeon:
                LeanTween.scale(dungeonImage.gameObject, newScale, .25f).setEase(LeanTweenType.easeInBounce);
                break;
            case MapType.secret:
                LeanTween.scale(secretImage.gameObject, newScale, .25f).setEase(LeanTweenType.easeInBounce);
                break;
        }

    }

    /// <summary>
    /// Green with "Default World" when this world matches defaultOverworld, otherwise red with "Set
    /// As Default".
    /// </summary>
    public void UpdateDefaultButton()
    {
        if (GM.player.maps.defaultOverworld == overworldMap.mapLevel)
        {
            defaultButton.color = Color.green;
            defaultButtonText.text = "Default World";
        }
        else
        {
            defaultButton.color = Color.red;
            defaultButtonText.text = "Set As Default";
        }
    }


}
