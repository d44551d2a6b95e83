/*
 * Holds the item definitions read from a JSON file in one static list, and answers lookups by id
 * or by name with linear scans. load reads the whole file and replaces the list, so lookups made
 * before it search an empty list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace DropEditor.com
{
	public class ItemDefinition
	{
		private static readonly string FILE = "./data/def/json/item_definitions.json";

		public static List<ItemDefinition> definitions = new List<ItemDefinition>();
		public int id;
		public string name;
		public int generalPrice;
		public bool noteable;

		public static ItemDefinition forId(int id)
		{
			foreach (ItemDefinition definition in definitions)
			{
				if (definition.id == id)
					return definition;
			}
			return null;
		}

		public static int getIdForName(string name)
		{
			if (name == "Coins")
				return 995;

			foreach (ItemDefinition def in definitions)
			{
				// Names must match exactly, case included. The first match wins, and 0 is returned
				// when nothing matches.
				if (def.name == name)
					return def.id;
			}
			return 0;
		}

		public static void load()
		{
			var file = new StreamReader(FILE);
			var json = file.ReadToEnd();
			file.Close();
			fromJson(json);
		}

		public static void fromJson(String json)
		{
			definitions = JsonConvert.DeserializeObject<List<ItemDefinition>>(json);
		}

		public ItemDefinition(int id, string name, int generalPrice, bool note)
		{
			this.id = id;
			this.name = name;
			this.noteable = note;
			this.generalPrice = generalPrice;
		}
	}
}
