/*
 * The item table: one gamedata row per item id (the SHOP_ITEM numbers), read once from the
 * text asset data/gamedata. Each line holds the twelve gamedata fields in constructor order,
 * comma separated: id,name,ea,nowprice,pay,price,upspirce,upepirce,sub,usetime,ability,plus.
 * Blank lines and lines starting with # are skipped; with no file the table is empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

class Data_Game
{
    private static Data_Game _instance = null;
    public static Data_Game instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Data_Game();
            }
            return _instance;
        }
    }

    public Dictionary<int, gamedata> datagame = new Dictionary<int, gamedata>();

    private Data_Game()
    {
        TextAsset file = Resources.Load<TextAsset>("data/gamedata");
        if (file == null)
        {
            return;
        }
        using (StringReader reader = new StringReader(file.text))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split(',');
                gamedata row = new gamedata(int.Parse(f[0]), f[1].Trim(), int.Parse(f[2]), int.Parse(f[3]), int.Parse(f[4]), int.Parse(f[5]),
                    int.Parse(f[6]), int.Parse(f[7]), f[8].Trim(), int.Parse(f[9]),
                    float.Parse(f[10], CultureInfo.InvariantCulture), float.Parse(f[11], CultureInfo.InvariantCulture));
                datagame[row.id] = row;
            }
        }
    }
}
