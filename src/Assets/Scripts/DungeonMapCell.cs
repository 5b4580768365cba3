/*
 * Draws one cell of the dungeon minimap: a door-layout tile tinted with the dungeon color, plus an
 * overlay icon for stairs or the room's event. UpdateDisplay first picks the overlay sprite from
 * the room. It then applies the tint for the room's visibility: 0 hidden, 1 adjacent, anything
 * else visited. Last, it shows the final boss overlay when asked to. Cells without a room are
 * drawn by SetAsBorder, SetAsVacant, or the black fill in SetDisplaySprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonMapCell : MonoBehaviour
{
    // moves as door flags (see Directions); NORTHEAST_EXT (north + east) is no single move
    public const int NORTH_EXT = 1, EAST_EXT = 2, SOUTH_EXT = 4, WEST_EXT = 8, NORTHEAST_EXT = 3;
    public GameManager GM;
    public DungeonRoom room;
    public int y;
    public int x;
    public Image cellImage;
    public Image overlayImage;

    public void AssignRoom(DungeonRoom roomToAssign)
    {
        room = roomToAssign;
        SetDisplaySprite();
    }

    public void UpdateDisplay(bool bossRevealed)
    {
        if (room == null)
        {
            return;
        }

        // Stairs take precedence over any event icon.
        if (room.stairs != 0)
        {
            SetEntraceSprite();
        }
        else if (room.visible == 1)
        {
            // The Explorer passive bonus minus 1 is the chance to show an adjacent room's real
            // event icon. A bonus of 1.3 gives a 30% chance, and 1 or less never reveals it. The
            // roll is repeated on every call.
            double bonus = GM.adventureMgr.adventureParty.GetPassiveBonus(ClassDB.GetClass(ClassName.Explorer), 2) - 1;
            if (CustomFunctions.GetRandomNumber(0, 1d) < bonus)
            {
                overlayImage.sprite = Resources.Load<Sprite>("Icons/MapEvents/" + room.eventType.ToString());
            }
            else
            {
                overlayImage.sprite = Resources.Load<Sprite>("Icons/MapEvents/unknown");
            }
        }
        else if (room.eventType == DungeonEventType.none || room.eventTriggered > 0)
        {
            overlayImage.color = Color.clear;
        }
        else if (room.eventType == DungeonEventType.miniBoss)
        {
            overlayImage.sprite = Resources.Load<Sprite>("Enemies/" + room.eventData);
        }
        else if (room.eventType == DungeonEventType.randomMapEvent)
        {
            overlayImage.sprite = Resources.Load<Sprite>("Icons/UI/star");
        }
        else if (room.eventType == DungeonEventType.ticket)
        {
            overlayImage.sprite = Resources.Load<Sprite>("Icons/Resources/ticket");
        }
        else if (room.eventType != DungeonEventType.finalBoss)
        {
            overlayImage.sprite = Resources.Load<Sprite>("Icons/MapEvents/" + room.eventType.ToString());
        }

        // DisplayAsVisited changes the overlay color only for a pending event or stairs. Otherwise
        // the clear color set above stays.
        if (room.visible == 0)
        {
            DisplayAsHidden();
        }
        else if (room.visible == 1)
        {
            DisplayAsAdjacent();
        }
        else
        {
            DisplayAsVisited();
        }

        if (bossRevealed == true && room.eventType == DungeonEventType.finalBoss)
        {
            overlayImage.color = Color.white;
        }


    }

    public void DisplayAsAdjacent()
    {
        cellImage.color = Color.gray;
        if (room.eventType == DungeonEventType.none && room.stairs == 0)
        {
            overlayImage.color = Color.clear;
        }
        else
        {
            // Adjacent rooms that hold something show their overlay in black, unless bossRevealed
            // turns a final boss white below.
            overlayImage.color = Color.black;
        }
    }

    public void DisplayAsHidden()
    {
        cellImage.color = Color.clear;
        overlayImage.color = Color.clear;
    }

    public void DisplayAsVisited()
    {
        cellImage.color = GM.adventureMgr.curMap.data.dungeonColor;    
        if ((room.eventTriggered == 0 && room.eventType != DungeonEventType.none) || room.stairs != 0)
        {
            overlayImage.color = Color.white;
        }
    }

    public void SetAsBorder()
    {
        room = null;
        cellImage.sprite = null;
        cellImage.color = Color.clear;
        overlayImage.color = Color.clear;
    }

    public void SetAsBoss()
    {
        overlayImage.color = Color.white;
        overlayImage.sprite = Resources.Load<Sprite>("Icons/Roamers/skull");
    }

    public void SetAsVacant()
    {
        room = null;
        cellImage.color = Color.clear;
        overlayImage.color = Color.clear;
    }

    public void SetDisplaySprite()
    {
        if (room == null)
        {
            cellImage.color = Color.black;
            return;
        }
        cellImage.color = GM.adventureMgr.curMap.data.dungeonColor;
        // The tile sprite is chosen by the room's door value, which names a sprite under
        // Maps/DungeonTiles.
        cellImage.sprite = Resources.Load<Sprite>("Maps/DungeonTiles/" + room.doors.ToString());
        overlayImage.color = Color.clear;
    }

    public void SetEntraceSprite()
    {
        overlayImage.color = Color.white;
        // A stairs value of 1 means down and -1 means up. Any other non-zero value keeps the
        // previous sprite, though the overlay is still made visible.
        if (room.stairs == 1)
        {
            overlayImage.sprite = Resources.Load<Sprite>("Maps/DungeonTiles/stairsDown");
        }
        else if (room.stairs == -1)
        {
            overlayImage.sprite = Resources.Load<Sprite>("Maps/DungeonTiles/stairsUp");
        }
    }
}
