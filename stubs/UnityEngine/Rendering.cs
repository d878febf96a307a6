// Stand-in for the Unity engine's rendering, animation and UI components, written for this
// project: there is no renderer, so they only hold the values the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Blank art: a mesh is just its bounds.</summary>
    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial = new Material();
        private bool ownMaterial;

        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = new Material { color = sharedMaterial.color };
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Sprite : Object
    {
    }

    /// <summary>Keeps the bools its state machine would read.</summary>
    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
