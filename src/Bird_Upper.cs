/*
 * Finds the cheapest upgrade currently open in three groups and shows an indicator object only
 * when the player's coins cover that price. The groups are five characters, four equipment slots
 * read with Util_Game.Get_ChrItemlevel(1, i), and six pets. Each *_go_up method fills a price
 * array and gives every slot that cannot be upgraded a price of coins + 100, so that slot can
 * never count as affordable. It then takes the smallest price and stores it in a public field. The
 * static jiShu counts maxed equipment, and Update keeps EquipUp hidden once all four slots are
 * maxed.
 */
using SmoothMoves;
using UnityEngine;

public class Bird_Upper : MonoBehaviour
{
    public GameObject RoleUp;
    public GameObject PetUp;
    public GameObject EquipUp;
    public int Role_price;
    public int Pet_price;
    public int Chr_price;

    /// <summary>
    /// Static, so every Bird_Upper instance shares it; only Equip_go_up resets and recounts it.
    /// </summary>
    static int jiShu = 0;

	void Start ()
	{
        
	}

	void Update () {
        // Checked every frame because Equip_go_up leaves EquipUp untouched when the price is
        // affordable but jiShu is 4.
        if (jiShu >= 4)
        {
            EquipUp.SetActive(false);
        }
        
    }

    public void Role_go_up()
    {
        int[] price = new int[5];
        for (int i = 0; i < 5; i++)
        {
            int level = Util_Game.Get_Chrlevel(i);
            // Only levels 1 to 19 have an upgrade price; level 0 or 20 and above get the
            // unreachable sentinel price.
            if (level > 0 && level < 20)
            {
                price[i] = Util_Game.Get_Upgrade_ItemPrice(600 + i, level);
            }
            else
            {
                // Example: with 500 coins the sentinel is 600. If all five slots are sentinels,
                // Role_price becomes 600, which is more than 500, so RoleUp is hidden.
                price[i] = GameParms.GetCoin()+100;
            }
        }
        // Folds the minimum into price[0], comparing slots 1..4 against it.
        for (int i = 1; i < 5; i++)
        {
            if (price[i] < price[0])
                price[0] = price[i];
        }
        Role_price = price[0];
        if (GameParms.GetCoin() >= Role_price)
        {
            RoleUp.SetActive(true);
        }
        else
        {
            RoleUp.SetActive(false);
        }
    }

    public void Equip_go_up()
    {
        int[] price = new int[4];
        jiShu = 0;
        for (int i = 0; i < 4; i++)
        {
            int level = Util_Game.Get_ChrItemlevel(1,i);    //i为selchr==1的装备数，级别20则jiShu+1
            // Each slot at level 20 adds one here, so jiShu ends between 0 and 4.
            if (level == 20)
                jiShu++;
            if (level > 0 && level < 20)
            {
                price[i] = Util_Game.Get_Upgrade_ItemPrice(500 + i, level);
            }
            else
            {
                // Maxed slots get the unreachable sentinel price; level 0 (or any other value
                // outside 1..19) falls back to the plain purchase price from Get_ItemPrice.
                price[i] = level == 20 ? GameParms.GetCoin() + 100 : Util_Game.Get_ItemPrice(500 + i);
            }
        }
        for (int i = 1; i < 4; i++)
        {
            if (price[i] < price[0])
                price[0] = price[i];
        }
        Chr_price = price[0];
        if (GameParms.GetCoin() >= Chr_price)
        {
            // When the price is affordable but all four slots are maxed, EquipUp keeps its current
            // state and Update hides it.
            if (jiShu < 4)
            {
                EquipUp.SetActive(true);
            }
        }
        else
        {
            EquipUp.SetActive(false);
        }

    }

    public void Pet_go_up()
    {
        int[] price = new int[6];
        for (int i = 0; i < 6; i++)
        {
            int level = Util_Game.Get_PetLevel(i);
            // Pets cap at level 10, not 20, so level 10 and above get the sentinel price.
            if (level > 0 && level < 10)
            {
                price[i] = Util_Game.Get_Upgrade_ItemPrice(700 + i, level);
            }
            else
            {
                price[i] = GameParms.GetCoin()+100;
            }
        }
        for (int i = 1; i < 6; i++)
        {
            if (price[i] < price[0])
                price[0] = price[i];
        }
        Pet_price = price[0];
        if (GameParms.GetCoin() >= Pet_price)
        {
            PetUp.SetActive(true);
        }
        else
        {
            PetUp.SetActive(false);
        }
    }
}
