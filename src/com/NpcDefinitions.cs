/*
 * Loads npc definitions from a JSON file into a static array, and keeps a second 14500-slot copy
 * for getDefs. forId indexes by array position, so it returns the right npc only when the file
 * places each npc at the index equal to its id.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace DropEditor.com
{
	public class NpcDefinitions
	{

		public static readonly string DIRECTORY = "./data/def/json/";
		public static readonly string FILE = DIRECTORY + "npc_definitions.json";
		private static NpcDefinitions[] definitions = new NpcDefinitions[14500];
		private static NpcDefinitions[] newDefs;

		public int id;
		public string name;
		public bool attackable;
		public int combat;

		public static NpcDefinitions[] getDefs()
		{
			return newDefs;
		}

		public static NpcDefinitions forId(int id)
		{
			return id >= definitions.Length ? null : definitions[id];
		}

		public static void load()
		{
			var file = new StreamReader(FILE);
			var json = file.ReadToEnd();
			file.Close();
			fromJson(json);
			newDefs = new NpcDefinitions[14500];
			// The copy expects at most 14500 entries in the file; more would index past newDefs.
			for(int i = 0; i < definitions.Length; i++)
            {
				newDefs[i] = definitions[i];
            }
		}


		public static void fromJson(String json)
		{
			definitions = JsonConvert.DeserializeObject<NpcDefinitions[]>(json);
		}

		public NpcDefinitions(int id, string name, Boolean attackable, int level)
		{
			this.id = id;
			this.attackable = attackable;
			this.name = name;
			combat = level;
		}
	}
}
