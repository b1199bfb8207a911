// Stand-in for Unity's uGUI (UnityEngine.UI, UnityEngine.EventSystems) and TextMeshPro (TMPro),
// written from the calls in src/: not Unity's or TextMeshPro's code. Nothing is drawn: a Graphic only builds its mesh.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    /// <summary>
    /// A coloured element of the canvas; its mesh comes from OnPopulateMesh, by default its rect's quad
    /// </summary>
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        public virtual void SetMaterialDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
        }

        /// <summary>
        /// The mesh that a canvas would draw (the host's call)
        /// </summary>
        public VertexHelper PopulateMesh()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            return vh;
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = ((RectTransform)transform).rect;
            vh.AddVert(new Vector3(r.x, r.y, 0));
            vh.AddVert(new Vector3(r.x, r.y + r.height, 0));
            vh.AddVert(new Vector3(r.x + r.width, r.y + r.height, 0));
            vh.AddVert(new Vector3(r.x + r.width, r.y, 0));
        }
    }

    public class VertexHelper
    {
        readonly List<Vector3> vertices = new List<Vector3>();

        public int currentVertCount
        {
            get { return vertices.Count; }
        }

        public void AddVert(Vector3 position)
        {
            vertices.Add(position);
        }

        public void Clear()
        {
            vertices.Clear();
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public const float LINE_HEIGHT = 20f;

        public string text = "";

        /// <summary>
        /// Grows with the text's lines
        /// </summary>
        public float preferredHeight
        {
            get { return text.Split('\n').Length * LINE_HEIGHT; }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Receives the pointer events that an EventSystem (the host) hands on
    /// </summary>
    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
    }
}
