// A stand-in for the Unity engine: no renderer and no sound device. Renderers hold materials,
// materials keep their properties by name, and drawing or playing does nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object> { ["_Color"] = Color.white };
        readonly HashSet<string> keywords = new HashSet<string>();
        public int renderQueue = 2000;

        public Material() { }
        Material(Material source)
        {
            name = source.name + " (Instance)";
            properties = new Dictionary<string, object>(source.properties);
            keywords = new HashSet<string>(source.keywords);
            renderQueue = source.renderQueue;
        }
        internal Material Instance() => new Material(this);

        public Color color { get => properties.TryGetValue("_Color", out object c) ? (Color)c : default; set => properties["_Color"] = value; }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public bool HasProperty(string name) => properties.ContainsKey(name);
        public void SetTexture(string name, Texture value) => properties[name] = value;
        Texture GetTexture(string name) => properties.TryGetValue(name, out object t) ? t as Texture : null;
        public void SetFloat(string name, float value) => properties[name] = value;
        public void SetInt(string name, int value) => properties[name] = (float)value;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    /// <summary>
    /// Holds materials, set by the scene or shared by a copy made with Instantiate. A read of
    /// materials gives it its own instances of those, and the instances it made stay its own
    /// when a script writes them back, as in the engine.
    /// </summary>
    public class Renderer : Component
    {
        Material[] materialsField = new Material[0];
        [System.NonSerialized] readonly HashSet<Material> ownMaterials = new HashSet<Material>();

        public Material[] materials
        {
            get
            {
                materialsField = materialsField.Select(m => ownMaterials.Contains(m) ? m : m.Instance()).ToArray();
                ownMaterials.UnionWith(materialsField);
                return (Material[])materialsField.Clone();
            }
            set => materialsField = (Material[])value.Clone();
        }
        public Material material => materials.FirstOrDefault();
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Mesh : Object
    {
        Vector3[] normalsField = new Vector3[0];
        readonly List<int[]> submeshes = new List<int[]>();

        public Mesh() { }
        internal Mesh(Mesh source)
        {
            name = source.name + " Instance";
            normalsField = source.normalsField;
            submeshes = new List<int[]>(source.submeshes);
        }

        public Vector3[] normals { get => (Vector3[])normalsField.Clone(); set => normalsField = (Vector3[])value.Clone(); }
        public int subMeshCount => submeshes.Count;
        public int[] GetTriangles(int submesh) => (int[])submeshes[submesh].Clone();
        public void SetTriangles(int[] triangles, int submesh)
        {
            while (submeshes.Count <= submesh) submeshes.Add(new int[0]);
            submeshes[submesh] = (int[])triangles.Clone();
        }
    }

    /// <summary>The first read of mesh gives the filter its own copy of the mesh set, or a new empty one, as in the engine.</summary>
    public class MeshFilter : Component
    {
        Mesh meshField;
        [System.NonSerialized] bool ownMesh;

        public Mesh mesh
        {
            get
            {
                if (!ownMesh) meshField = meshField == null ? new Mesh() : new Mesh(meshField);
                ownMesh = true;
                return meshField;
            }
            set { meshField = value; ownMesh = false; }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode { SrcAlpha = 5, OneMinusSrcAlpha = 10 }
}
