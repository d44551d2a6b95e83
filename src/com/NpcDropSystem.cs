/*
 * Holds the single in-memory set of npc drop tables and the rare drop table, and moves them to and
 * from two JSON files. Saving serializes with Json.NET and then swaps each numeric dropType for
 * its name. Loading swaps the names back to numbers before deserializing, so both directions share
 * one replacement map. The rare drop table starts with null lists until loadRareDropTable fills
 * it.
 */
using DropEditor.com.table;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace DropEditor.com
{
	public class NpcDropSystem
	{
		public static readonly string DIRECTORY = "./data/def/json/";
		public static readonly string FILE = DIRECTORY + "npcdrops.json";
		public static readonly string RARE_FILE = DIRECTORY + "rare_drop_table.json";
		/// <summary>
		/// Created when the class is first used; the private constructor leaves get as the only way
		/// to reach it.
		/// </summary>
		public static NpcDropSystem instance = new NpcDropSystem();
		public List<NpcDropData> npcDropData = new List<NpcDropData>();
		public RareDropTable rareDropTable = new RareDropTable(null, null);

		/// <summary>
		/// Each key is how Json.NET writes a dropType: the enum's position, with no space. Each
		/// value is the text the files hold. The match is on exact text, so a file must have one
		/// space after the colon for a name to be turned back. ALWAYS maps to 0, the position of
		/// ALWYAYS.
		/// </summary>
		private static Dictionary<String, String> replacements = new Dictionary<String, String>()
		{
			{
				"\"dropType\":0", "\"dropType\": \"ALWAYS\""
			},
			{
				"\"dropType\":5", "\"dropType\": \"SPECIAL\""
			},
			{
				"\"dropType\":1", "\"dropType\": \"COMMON\""
			},
			{
				"\"dropType\":2", "\"dropType\": \"UNCOMMON\""
			},
			{
				"\"dropType\":3", "\"dropType\": \"RARE\""
			},
			{
				"\"dropType\":4", "\"dropType\": \"VERY_RARE\""
			}

		};

		private NpcDropSystem()
		{
		}

		public static NpcDropSystem get()
		{
			return instance;
		}

		public void initialize()
		{
		}

		/// <summary>
		/// A write error is shown in a message, so a failed save is not taken for a saved one.
		/// </summary>
		public void saveDrops()
        {
			try
			{
				// StreamWriter replaces the whole file with the current tables.
				var file = new StreamWriter(FILE);
				file.Write(toJson());
				file.Close();
			} catch (Exception e)
            {
				showError("The drops could not be saved: " + e.Message);
            }

		}

		public void saveRareDrops()
        {
			try
			{
				var file = new StreamWriter(RARE_FILE);
				file.Write(toJsonRare());
				file.Close();
			}
			catch (Exception e)
			{
				showError("The rare drop table could not be saved: " + e.Message);
			}
		}

		/// <summary>
		/// Kept in its own method, so the saves also run where WPF can't load (the tests on Linux).
		/// </summary>
		private static void showError(String message)
		{
			System.Windows.MessageBox.Show(message);
		}

		/// <summary>
		/// Returns the first table that lists the npc id, or null when none does.
		/// </summary>
		public NpcDropData getDataFor(int npcId)
        {
			foreach(NpcDropData data in npcDropData)
            {
				foreach(int i in data.getNpcList())
                {
					if (i == npcId)
						return data;
                }
            }
			return null;
        }

		/// <summary>
		/// A missing file is ignored and the current data stays loaded. Any other read or parse
		/// error is thrown, so a later save can't overwrite the file with the current data.
		/// </summary>
		public void loadDrops()
		{
			try
			{
				var file = new StreamReader(FILE);
				var json = file.ReadToEnd();
				file.Close();
				fromJson(json);
			}
			catch (FileNotFoundException)
			{
			}
		}

		public void loadRareDropTable()
		{
			try
			{
				var file = new StreamReader(RARE_FILE);
				var json = file.ReadToEnd();
				file.Close();
				fromJsonRare(json);
			}
			catch (FileNotFoundException)
			{
			}
		}

		public void fromJson(String json)
		{

			// The file's names go back to numbers, which Json.NET maps to DropType by position.
			foreach (var replacement in NpcDropSystem.replacements)
			{
				Console.WriteLine(json.Contains(replacement.Value));
				Console.WriteLine("Attempting to replace: " + replacement.Value + " with " + replacement.Key);
				json = json.Replace(replacement.Value, replacement.Key);
			}

			// The loaded list replaces the old one outright; tables are not merged.
			npcDropData = (JsonConvert.DeserializeObject<List<NpcDropData>>(json));
		}

		public void fromJsonRare(String json)
		{

			foreach (var replacement in NpcDropSystem.replacements)
			{
				Console.WriteLine(json.Contains(replacement.Value));
				Console.WriteLine("Attempting to replace: " + replacement.Value + " with " + replacement.Key);
				json = json.Replace(replacement.Value, replacement.Key);
			}

			// Replaces the rare table object, so any reference taken earlier still points to the
			// old one.
			rareDropTable = (JsonConvert.DeserializeObject<RareDropTable>(json));
		}

		public string toJson()
		{

			// Json.NET writes enums as numbers by default, and that form is what the keys match.
			String json = JsonConvert.SerializeObject(this.npcDropData);
			foreach (var replacement in NpcDropSystem.replacements)
			{
				Console.WriteLine(json.Contains(replacement.Key));
				Console.WriteLine("Attempting to replace: " + replacement.Key + " with " + replacement.Value);
				json = json.Replace(replacement.Key, replacement.Value);
			}

			return json;
		}

		public string toJsonRare()
		{

			String json = JsonConvert.SerializeObject(this.rareDropTable);
			foreach (var replacement in NpcDropSystem.replacements)
			{
				Console.WriteLine(json.Contains(replacement.Key));
				Console.WriteLine("Attempting to replace: " + replacement.Key + " with " + replacement.Value);
				json = json.Replace(replacement.Key, replacement.Value);
			}

			return json;
		}

		public void drop(int npcId)
		{
			foreach (NpcDropData data in this.npcDropData)
			{
				foreach (int i in data.getNpcList())
				{
					if (i == npcId)
					{
						List<Item> drops = data.generateDropList();
						foreach (Item d in drops)
						{
						}
					}
				}
			}
		}

		public List<NpcDropData> getNpcDropData()
		{
			return npcDropData;
		}
	}
}
