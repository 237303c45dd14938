/*
 * Plays one level from level select to its result by calling the scenes' scripts as a player's
 * taps would, stepping frames between calls and printing each state. Each scene change is awaited
 * on Application.loadedLevel, then one more frame runs so the new scene's Start methods have been
 * called before its scripts are found. Levels that start in the truck or plane are docked first,
 * and the crane part runs only while objectives remain.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Does the engine's part for one level: loads the screens and plays as a player would, printing
/// each step. Usage: dotnet run --project example -- [level] [crane] (defaults 1 and 1).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // A non-numeric argument makes int.Parse throw and ends the run before any scene loads.
        int level = args.Length > 0 ? int.Parse(args[0]) : 1;
        int crane = args.Length > 1 ? int.Parse(args[1]) : 1;

        Scenes.Load(2);
        Say("level select (scene " + Application.loadedLevel + "), highest unlocked level " + Preferences.Instance.Level);
        Scenes.Find<LevelSelect>().PlayLevel(level);
        // StepUntil stops after 30 s of frames, 1500 at 0.02 s; if scene 3 has not arrived by
        // then, the Find below matches nothing and throws.
        Engine.StepUntil(() => Application.loadedLevel == 3);
        Engine.Step();
        Say("PlayLevel(" + level + ") -> crane selection (scene " + Application.loadedLevel + ")");

        CraneSelection selection = Scenes.Find<CraneSelection>();
        selection.ToggleCrane(crane);
        selection.OnPlayButton();
        Say("ToggleCrane(" + crane + "), OnPlayButton");
        // A visible wrong-crane dialog means the choice was refused; the run stops there with exit
        // code 0.
        if (selection.wrongCraneDialog.activeSelf)
        {
            Say("wrong crane: level " + level + " needs crane 2");
            return 0;
        }
        Engine.StepUntil(() => Application.loadedLevel == 4);
        Engine.Step();
        Say("gameplay (scene " + Application.loadedLevel + ")");

        LevelManager manager = Scenes.Find<LevelManager>();
        Say("instruction: " + manager.Game_Elements.InstructionText.text);
        manager.HideInstruction();
        Say("HideInstruction");
        if (manager.Player.gameObject == manager.truck || manager.Player.gameObject == manager.plane)
        {
            // The player's collider is handed to the dock volume's OnTriggerEnter as if the
            // vehicle had driven in.
            GameObject.Find("DockVolume").SendMessage("OnTriggerEnter", manager.Player.GetComponent<Collider>());
            Engine.Step();
            Say(manager.Player.name + " reached the dock, objectives left " + GameManager.Instance.Objectives);
        }
        if (GameManager.Instance.Objectives > 0)
        {
            CarryContainer(manager);
        }

        Engine.StepUntil(() => manager.Game_Elements.LevelComplete.activeSelf || manager.Game_Elements.FinalComplete.activeSelf);
        Say((manager.Game_Elements.FinalComplete.activeSelf ? "FinalComplete" : manager.Game_Elements.LevelComplete.activeSelf ? "LevelComplete" : "not complete")
            + ", timer " + manager.Game_Elements.Timer_txt.text + ", objectives left " + GameManager.Instance.Objectives
            + ", highest unlocked level " + Preferences.Instance.Level + (manager.craneUnlockDialog.activeSelf ? ", crane 2 unlocked" : ""));
        return 0;
    }

    /// <summary>
    /// Locks the crane, turns it with the stick and carries the red container to the trailer.
    /// </summary>
    static void CarryContainer(LevelManager manager)
    {
        // currentCrane counts from 1 and cControl from 0, so crane 2 uses cControl[1].
        CraneControll control = manager.cControl[GameManager.Instance.currentCrane - 1];
        manager.CraneLockToggle();
        Say("CraneLockToggle: crane locked");
        // The axis keeps its value until it is set again, so the stick stays right for 100 frames,
        // 2 s of game time at time scale 1, and is then centred.
        CrossPlatformInputManager.SetAxis("Horizontal", 1f);
        Engine.Step(100);
        CrossPlatformInputManager.SetAxis("Horizontal", 0f);
        Engine.Step();
        Say("stick right: compartment turned to " + control.compartment.localEulerAngles.y.ToString("F1") + " degrees");

        Collider container = GameObject.Find("RedContainer").GetComponent<Collider>();
        // Find needs exactly one HookScript to be found, so only the chosen crane's hook may count
        // here.
        Scenes.Find<HookScript>().gameObject.SendMessage("OnTriggerEnter", container);
        Say("the hook took the red container");
        GameObject.Find("TrailerVolume").SendMessage("OnTriggerEnter", container);
        Say("the red container is on the trailer");
    }

    static void Say(string line)
    {
        Console.WriteLine(line);
    }
}
