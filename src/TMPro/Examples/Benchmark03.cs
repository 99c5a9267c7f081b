/*
 * Spawns NumberOfNPC text objects in Start, each a yellow "@" at size 96. SpawnType 0 builds them
 * with TextMeshPro, and any other value uses the legacy TextMesh with TheFont.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        /// <summary>
        /// 0 selects TextMeshPro. Any other value selects legacy TextMesh.
        /// </summary>
        public int SpawnType = 0;
        public int NumberOfNPC = 12;
        /// <summary>
        /// Only read on the TextMesh path, where it supplies both the font and the renderer's
        /// material.
        /// </summary>
        public Font TheFont;

        void Awake()
        { }

        void Start()
        {
            // Every object is placed at the origin, so with the default of 12 they all overlap in
            // one spot.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();
                    textMeshPro.alignment = TextAlignmentOptions.Center;
                    textMeshPro.fontSize = 96;
                    textMeshPro.text = "@";
                    textMeshPro.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh textMesh = go.AddComponent<TextMesh>();
                    // Gives the renderer the font's material so the glyphs are drawn from that
                    // font's texture.
                    textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;

                    textMesh.font = TheFont;
                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";
                }
            }
        }
    }
}
