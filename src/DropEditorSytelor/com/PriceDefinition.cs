/*
 * Keeps a process-wide table of item prices keyed by item id and answers selling-price lookups
 * from it. load reads the JSON file and fromJson installs the parsed table, replacing the old one.
 * Until one of them runs, the table is empty and every lookup returns -1.
 */
using DropEditor.com;
using DropEditorSytelor.com.table;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace DropEditorSytelor.com
{
    public class PriceDefinition
    {
        public static Dictionary<int, ItemPrice> prices = new Dictionary<int, ItemPrice>();
        private static readonly String FILE = "./data/def/json/prices.json";

        /// <summary>
        /// Scans the entries for the id. A noteable item reports the selling price stored under the
        /// id one below it.
        /// </summary>
        public static int getPriceFor(int itemId)
        {
            foreach(KeyValuePair<int,ItemPrice> item in prices)
            {
                if(item.Key == itemId) {
                    if(ItemDefinition.forId(itemId).noteable)
                        {
                        return prices[itemId - 1].selling;
                    } else
                    {
                        return item.Value.selling;
                    }
                }

            }
            return -1;
        }

        public static void load()
        {
            StreamReader reader = new StreamReader(FILE);
            String json = reader.ReadToEnd();
            reader.Close();

            fromJson(json);
        }

        public static void fromJson(string json)
        {
            prices = JsonConvert.DeserializeObject<Dictionary<int, ItemPrice>>(json);
        }

    }
}
