// The host's part of Unity for the example and the tests: it loads the scene, runs its frames, takes typed
// commands (a button's name, "wait SECONDS", "hit TAG") and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Each RunFrame advances the world by one sixtieth of a second, and "wait" turns seconds into
    /// a count of frames of this length.
    /// </summary>
    private const float FrameTime = 1f / 60;

    // Loads the scene and runs its first frame
    public static void Start()
    {
        Application.LoadScene(Scene.Build);
        // One frame runs before the first print, so the screen shown already reflects a frame of
        // the new scene.
        Application.RunFrame(FrameTime);
        Print();
    }

    // Runs one typed command, then prints the screen
    public static void Command(string Line)
    {
        // Splitting on spaces and dropping empty entries turns "  wait   2 " into ["wait", "2"]. A
        // blank line gives no words and returns without echo or print.
        string[] Words = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (Words.Length == 0) { return; }
        // The echo is rebuilt from the words, so repeated spaces show as one.
        Console.WriteLine("> " + string.Join(" ", Words));
        float Seconds;
        // The invariant culture makes "0.5" parse on any locale. A "wait" with a number that can't
        // be parsed falls through to the button branch, which has two words and so reports
        // Unknown.
        if (Words[0] == "wait" && Words.Length == 2 && float.TryParse(Words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out Seconds))
        {
            int i;
            // The bound is rounded to whole frames: wait 0.5 runs 30 frames, wait 0.01 gives 0.6
            // and runs 1, and wait 0 or a negative value runs none but still prints.
            for (i = 0; i < Math.Round(Seconds / FrameTime); i++)
            {
                Application.RunFrame(FrameTime);
            }
        }
        else if (Words[0] == "hit" && Words.Length == 2)
        {
            GameObject Target = Nearest(Words[1]);
            if (Target == null)
            {
                Console.WriteLine("Nothing to hit: no " + Words[1] + " shown near the player.");
                return;
            }
            // The target's Collider2D is sent to the player's OnTriggerEnter2D, as if the two had
            // touched. One frame then runs so that the outcome is shown.
            UI().Player.SendMessage("OnTriggerEnter2D", Target.GetComponent<Collider2D>());
            Application.RunFrame(FrameTime);
        }
        else
        {
            // Only a one-word line can name a button, so "hit" with extra words also ends as
            // Unknown.
            Button Button = Words.Length == 1 ? FindButton(Canvas(), Words[0]) : null;
            if (Button == null)
            {
                Console.WriteLine("Unknown: " + Line.Trim() + " (not a shown button, wait SECONDS or hit TAG)");
                return;
            }
            // Only active buttons are found, so a hidden menu's buttons can't be pressed.
            Button.onClick.Invoke();
            Application.RunFrame(FrameTime);
        }
        Print();
    }

    private static UIManager UI()
    {
        return (UIManager)UnityEngine.Object.FindObjectOfType(typeof(UIManager));
    }

    private static Transform Canvas()
    {
        // The Canvas is taken as the parent of HomeMenu, which Scene builds directly under it.
        return UI().HomeMenu.transform.parent;
    }

    // The first shown button of that name
    private static Button FindButton(Transform Parent, string Name)
    {
        // The search is depth first in child order, and the first match wins. A name used more
        // than once, such as OpenGoalsMenu in three menus, resolves to whichever active copy comes
        // first.
        foreach (Transform Child in Parent)
        {
            // An inactive child ends the search of its whole subtree, so a button under a hidden
            // menu is never returned.
            if (!Child.gameObject.activeSelf) { continue; }
            // An object with the right name but no Button does not stop the search; its children
            // are still searched.
            if (Child.gameObject.name == Name && Child.GetComponent<Button>()) { return Child.GetComponent<Button>(); }
            Button Found = FindButton(Child, Name);
            if (Found != null) { return Found; }
        }
        return null;
    }

    // The shown wave item with that tag that is nearest to the player
    private static GameObject Nearest(string Tag)
    {
        GameObject Player = UI().Player;
        LevelManager Level = UI().Level;
        GameObject Best = null;
        if (!Player.activeInHierarchy) { return null; }
        foreach (GameObject Wave in Level.Pool)
        {
            foreach (Transform Item in Wave.transform)
            {
                // Only the distance along x is compared, and the strict < keeps the earlier item
                // on a tie. activeInHierarchy requires both the item and its wave to be active.
                if (Item.gameObject.activeInHierarchy && Item.gameObject.CompareTag(Tag) && (Best == null || Math.Abs(Item.position.x - Player.transform.position.x) < Math.Abs(Best.transform.position.x - Player.transform.position.x)))
                {
                    Best = Item.gameObject;
                }
            }
        }
        return Best;
    }

    // Prints the shown UI, one line for each shown child of the Canvas, then the world
    public static void Print()
    {
        // Only the direct children of the Canvas get a line, each described with everything shown
        // under it.
        foreach (Transform Child in Canvas())
        {
            if (Child.gameObject.activeSelf) { Console.WriteLine("  " + Child.gameObject.name + ": " + Describe(Child.gameObject)); }
        }
        UIManager UI = Host.UI();
        List<string> World = new List<string>();
        // The world line lists the active background pieces, then the player with its x, then the
        // Power-UP effects that are on, then each active wave with its active items.
        foreach (BackgroundManager.BackgroundVars Background in UI.BG.Background)
        {
            foreach (GameObject Piece in Background.Pool)
            {
                if (Piece.activeSelf) { World.Add(Piece.name); }
            }
        }
        if (UI.Player.activeSelf) { World.Add(UI.Player.name + "@" + X(UI.Player)); }
        foreach (LevelManager.PowerUPVars Power in UI.Level.PowerUP)
        {
            if (Power.Effect.activeSelf) { World.Add(Power.Effect.name); }
        }
        foreach (GameObject Wave in UI.Level.Pool)
        {
            if (!Wave.activeSelf) { continue; }
            List<string> Items = new List<string>();
            foreach (Transform Item in Wave.transform)
            {
                if (Item.gameObject.activeSelf) { Items.Add(Item.gameObject.name + "@" + X(Item.gameObject)); }
            }
            // Each wave prints as its name@x followed by its items' name@x in brackets.
            World.Add(Wave.name + "@" + X(Wave) + " [" + string.Join(" ", Items) + "]");
        }
        Console.WriteLine("  World: " + string.Join(", ", World));
    }

    // The texts, pictures and buttons shown in an object and its children
    private static string Describe(GameObject Obj)
    {
        List<string> Parts = new List<string>();
        Text Text = Obj.GetComponent<Text>();
        Image Image = Obj.GetComponent<Image>();
        // Fully transparent or empty texts are skipped, and line breaks become " / " so each entry
        // stays on one line.
        if (Text && Text.color.a > 0 && Text.text != "") { Parts.Add("\"" + Text.text.Replace("\n", " / ") + "\""); }
        if (Image && Image.color.a > 0 && Image.sprite) { Parts.Add("<" + Image.sprite.name + ">"); }
        foreach (Transform Child in Obj.transform)
        {
            // Children that show nothing are dropped, so no extra spaces appear.
            if (Child.gameObject.activeSelf && Describe(Child.gameObject) != "") { Parts.Add(Describe(Child.gameObject)); }
        }
        string Cad = string.Join(" ", Parts);
        // Buttons are wrapped with their own name, such as "[Play]", so the names that can be
        // typed as commands can be seen.
        if (Obj.GetComponent<Button>()) { Cad = "[" + Obj.name + (Cad == "" ? "" : " " + Cad) + "]"; }
        return Cad;
    }

    private static string X(GameObject Obj)
    {
        // One decimal in the invariant culture, so 12 prints as "12.0" on every locale.
        return Obj.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture);
    }
}
