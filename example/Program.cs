// The start plays the engine's part: it loads the scene, then runs each typed line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Builds the scene by hand, then turns console lines into menu clicks, map calls and clock steps.
// Awake runs as each component is added and Start only at Engine.RunStart, so the panels are set
// beforehand and map.Init follows. Menu commands end with the active-panel report, while the
// others print their own result and skip it. Any error prints after "? " and the loop goes on.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
GameObject ads = new GameObject("Ads");
ads.AddComponent<GoogleAnalytics>();
ads.AddComponent<AppodealInitialize>();
ads.AddComponent<AppodealShowEvery>();
new GameObject("Map").AddComponent<GameMapPositionConvertor>();
UIPanelController menu = new GameObject("Menu").AddComponent<UIPanelController>();
GameObject[] panels = { new GameObject("MainMenu"), new GameObject("Loading"), new GameObject("Settings") };
string[] fields = { "_mainMenu", "_loading", "_settings" };
for (int i = 0; i < 3; i++)
{
	panels[i].SetActive(i == 0);
	// Reflection fills the private panel fields in the order of fields, so only MainMenu starts
	// active.
	typeof(UIPanelController).GetField(fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(menu, panels[i]);
}
Engine.RunStart();
GameMapPositionConvertor map = GameMapPositionConvertor.GetInstance();
map.Init();

string line;
while ((line = Console.ReadLine()) != null)
{
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Reads words i to i+2 as x, y, z; the invariant culture set at the start makes "1.5" parse
	// the same on every machine.
	Func<int, Vector3> v = i => new Vector3(float.Parse(w[i]), float.Parse(w[i + 1]), float.Parse(w[i + 2]));
	try
	{
		switch (w.FirstOrDefault())
		{
			// A blank line splits into no words, so FirstOrDefault gives null.
			case null: continue;
			case "start": menu.OnStartClick(); break;
			case "exit": menu.OnExitClick(); break;
			case "settings": menu.OnSettingsClick(); break;
			case "close": menu.OnSettingClose(); break;
			case "wait":
				Engine.Pass(float.Parse(w[1]));
				Console.WriteLine("time: " + Engine.Time + " s");
				continue;
			case "can":
				Console.WriteLine(map.CanSetBuild(v(2), Enum.Parse<BuildType>(w[1], true)));
				continue;
			case "build":
				Build b = new GameObject(w[1]) { tag = w.Length > 5 ? w[5] : "Untagged" }.AddComponent<Build>();
				b.transform.position = v(2);
				bool set = map.SetBuild(b.transform.position, b);
				// Read after SetBuild, which can snap the position to a cell.
				Vector3 p = b.transform.position;
				Console.WriteLine(set + " at " + p.x + " " + p.y + " " + p.z);
				continue;
			case "big":
				Console.WriteLine(map.SetBigObject(v(2), v(5), new GameObject(w[1]).AddComponent<Build>()));
				continue;
			case "destroy":
				Console.WriteLine(map.TryDestroyObject(v(1)));
				continue;
			case "get":
				GameObject g = map.GetObject(v(1));
				// Null and destroyed objects both convert to false and print "empty".
				Console.WriteLine(g ? g.name : "empty");
				continue;
			default:
				throw new FormatException("unknown command");
		}
		Console.WriteLine("active panels: " + string.Join(", ", panels.Where(x => x.activeSelf).Select(x => x.name)));
	}
	catch (Exception e)
	{
		Console.WriteLine("? " + e.Message);
	}
}
