/*
 * Builds a 9×9×9 lattice of small cubes, each coloured by its grid position, and lets the user
 * pick a colour by clicking a cube. Start gives every cube a gravity-free Rigidbody and its own
 * copy of the material. Update casts a ray from the mouse through the main camera. While the left
 * button is held over a collider, Update copies that object's colour to camera1's background and
 * writes the colour to the text in three formats. Escape quits the application.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

[UsedImplicitly]
public class Spawn : MonoBehaviour {
    private float totalCubesPerSide = 9;
    public Camera camera1;
    public Text text;
    public Material sourceMaterial;
    private float cubeSize = 0.2f;
    private List<GameObject> cubes = new List<GameObject>();

    private void Start() {
        // The start offset centres the grid on the origin. With 9 per side it is -4, so positions
        // run from -4 to 4, one unit apart, while each cube is only 0.2 wide.
        var start = -(totalCubesPerSide - 1)/2;

        for (var i = 0; i < totalCubesPerSide; i++) {
            for (var j = 0; j < totalCubesPerSide; j++) {
                for (var k = 0; k < totalCubesPerSide; k++) {
                    var cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    cube.AddComponent<Rigidbody>();
                    cube.transform.position = new Vector3(k + start, j + start, i + start);
                    cube.transform.localScale = new Vector3(cubeSize, cubeSize, cubeSize);

                    var rigidBodyComponent = cube.GetComponent<Rigidbody>();
                    rigidBodyComponent.useGravity = false;

                    var rendererComponent = cube.GetComponent<Renderer>();
                    // Each cube gets its own material copy, so setting its colour leaves
                    // sourceMaterial and the other cubes unchanged.
                    rendererComponent.material = new Material(sourceMaterial);
                    // totalCubesPerSide is a float, so this is float division and each component
                    // runs from 0 to 1. For example, k=4 gives 4/8 = 0.5.
                    rendererComponent.material.color = new Color(k/(totalCubesPerSide - 1), j/(totalCubesPerSide - 1),
                        i/(totalCubesPerSide - 1));
                    rendererComponent.receiveShadows = false;
                    rendererComponent.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                    cubes.Add(cube);
                }
            }
        }
    }

    private void Update() {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;
        var hitSomething = Physics.Raycast(ray, out hit);

        // GetMouseButton is true on every frame the button is held, not only on the press, so
        // dragging updates the colour continuously.
        if (hitSomething && Input.GetMouseButton(0)) {
            var renderer = hit.collider.gameObject.GetComponent<Renderer>();
            var color = renderer.material.color;
            camera1.backgroundColor = color;
            text.text = ColorToLongString(color);
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }

    /// <summary>
    /// The Color argument converts implicitly to Color32 for the last two formats, which scales
    /// each component from 0–1 to 0–255.
    /// </summary>
    private string ColorToLongString(Color inColor) {
        return ColorToString(inColor) + Environment.NewLine + ColorToHex(inColor) + Environment.NewLine +
               Color32ToString(inColor);
    }

    private string ColorToString(Color inColor) {
        // Components are rounded to three decimals. ToString follows the current culture, so the
        // decimal separator can differ between machines.
        var string1 = Math.Round(inColor.r, 3).ToString().Trim();
        var string2 = Math.Round(inColor.g, 3).ToString().Trim();
        var string3 = Math.Round(inColor.b, 3).ToString().Trim();
        return "RGB(0-1):" + string1 + "," + string2 + "," + string3;
    }

    private string Color32ToString(Color32 inColor) {
        var string1 = inColor.r.ToString().Trim();
        var string2 = inColor.g.ToString().Trim();
        var string3 = inColor.b.ToString().Trim();
        return "RGB(0-255):" + string1 + "," + string2 + "," + string3;
    }

    private string ColorToHex(Color32 color) {
        // "X2" gives two uppercase hex digits padded with a leading zero, so pure red (255,0,0)
        // becomes "FF0000".
        var hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        return "Hex:" + hex;
    }
}
