// The engine's part: builds the race, plays moves from standard input, prints the screen.
using UnityEngine;

// The listener must be running before any move reaches the finish, because SendScore posts its
// score to this same address.
ScoreBoard.Start(Race.url);
Race.Load();
string line;
while ((line = Console.ReadLine()) != null) Console.WriteLine(Race.Move(line) + "\n");

public static class Race {
    public static string url = "http://localhost:5096/";

    /// <summary>
    /// LoadLevel only records the pending level, so Frame(0) clears the scene and runs Build, with
    /// no time passing.
    /// </summary>
    public static void Load() {
        Application.levels = ["Menu", "Race"];
        Application.build = Build;
        Application.LoadLevel("Race");
        Application.Frame(0);
    }

    static void Build(string level) {
        if (level != "Race") return;
        var checkpoint = Zone("Checkpoint", "CheckOfPoint").AddComponent<CheckOfPoint>();
        Zone("Reverse", "Reverse");
        var finish = Zone("Finish", "CheckOfPoint");
        var timer = finish.AddComponent<Timer>();
        timer.countMax = 3;
        timer.levelToLoad = "Menu";
        timer.Checkpoint = checkpoint.transform;
        timer.TimeObj = new GameObject("TimeObj");
        timer.highScore = new GameObject("Previous").AddComponent<GUIText>();
        timer.guiTime = new GameObject("Time").AddComponent<GUIText>();
        timer.guiCountDown = new GameObject("CountDown").AddComponent<GUIText>();
        var sendScore = finish.AddComponent<SendScore>();
        // Frame starts only enabled scripts, so SendScore's Start, which posts the score, waits
        // until the script is enabled.
        sendScore.enabled = false;
        sendScore.url = url;
        sendScore.TimeObj = timer.TimeObj;
        Zone("Car(Clone)", "Car").AddComponent<Drivetrain>();
        // The sign starts hidden, and Move shows each enabled GUITexture by its object name.
        new GameObject("GuiText Wrong way").AddComponent<GUITexture>().enabled = false;
        new GameObject("Arrow").AddComponent<WrongWay>();
    }

    static GameObject Zone(string name, string tag) {
        var zone = new GameObject(name) { tag = tag };
        zone.AddComponent<Collider>();
        return zone;
    }

    /// <summary>
    /// A move takes one of three forms. "click LABEL" marks that button as clicked. "enter NAME" or
    /// "exit NAME" sends the trigger message to the zone, the car and Arrow. "SECONDS KEY..." holds
    /// the keys for SECONDS times 50 frames of 0.02 s, so "0.5 up" runs 25 frames.
    /// </summary>
    public static string Move(string line) {
        var words = line.Split(' ', 2);
        var frames = 1;
        if (words[0] == "click") GUI.click = words[1];
        else if (words[0] is "enter" or "exit") {
            var message = words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
            var zone = GameObject.Find(words[1]);
            var car = GameObject.Find("Car(Clone)");
            zone.SendMessage(message, car.GetComponent("Collider"));
            car.SendMessage(message, zone.GetComponent("Collider"));
            GameObject.Find("Arrow").SendMessage(message, zone.GetComponent("Collider"));
        } else {
            Input.keys = new(line.Split(' ').Skip(1));
            frames = (int)Math.Round(float.Parse(words[0]) * 50);
        }
        // Frame clears GUI.click after the first OnGUI, so a click counts once, and keys are never
        // carried into the next move.
        for (var i = 0; i < frames; i++) Application.Frame(0.02f);
        Input.keys.Clear();
        // Line breaks in a GUIText become spaces, so each text stays on one screen line.
        var shown = GameObject.scene.SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled)
            .Select(b => b is GUIText t ? t.text.Replace('\n', ' ') : b is GUITexture ? b.gameObject.name : "").Where(s => s != "");
        // The null-conditionals cover the Menu level, where Build adds nothing, so the arrow and
        // speed lines end empty there.
        return string.Join("\n", shown.Concat(GUI.drawn).Append("arrow faces: " + GameObject.Find("Arrow")?.transform.target?.gameObject.name)
            .Append("speed: " + ((Drivetrain)GameObject.Find("Car(Clone)")?.GetComponent("Drivetrain"))?.MagnVel)
            .Append("level: " + Application.levels[Application.loadedLevel]));
    }
}
