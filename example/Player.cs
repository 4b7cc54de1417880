// Plays the Unity player's part: builds the scene, calls Start and Update, feeds a line a frame.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player {
    public static void Main() {
        Run(Console.In, Console.Out);
    }

    /// <summary>
    /// Resets the static scene and quit flag so that each run, such as each test's, starts empty.
    /// Spawn's fields are set before the two Starts, which run once before the first frame.
    /// </summary>
    public static void Run(TextReader input, TextWriter output) {
        GameObject.sceneObjects.Clear();
        Application.quitRequested = false;
        var cameraObject = new GameObject();
        var camera = cameraObject.AddComponent<Camera>();
        var orbitalCamera = cameraObject.AddComponent<OrbitalCamera>();
        var spawn = new GameObject().AddComponent<Spawn>();
        spawn.camera1 = camera;
        spawn.text = new GameObject().AddComponent<Text>();
        spawn.sourceMaterial = new Material();
        Call(orbitalCamera, "Start");
        Call(spawn, "Start");

        string line;
        // The quit flag is checked before reading, so the line after a frame that quits is never
        // consumed.
        while (!Application.quitRequested && (line = input.ReadLine()) != null) {
            var words = line.Split(' ');
            // A line is "click X Y", "escape", or the held key letters, such as "dw".
            Input.leftButtonHeld = words[0] == "click";
            Input.escapeDown = line == "escape";
            // Held keys are cleared on click and escape lines because GetKey matches substrings,
            // so "click" would otherwise count as holding c, l, i and k.
            Input.heldKeys = Input.leftButtonHeld || Input.escapeDown ? "" : line;
            if (Input.leftButtonHeld) {
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
            }

            Call(orbitalCamera, "Update");
            Call(spawn, "Update");
            output.WriteLine(camera.transform.position + " " + spawn.text.text.Replace(Environment.NewLine, " "));
        }
    }

    private static void Call(MonoBehaviour script, string method) {
        // Only non-public instance methods are found. A public or absent Start or Update makes
        // GetMethod give null, and the Invoke call then throws.
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
    }
}
