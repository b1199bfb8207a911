using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Renders no image
/// <para />
/// Used by UI components that manipulate the mesh with an effect rather than directly rendering a sprite
/// </summary>
public class NonDrawableGraphic : Graphic
{
    /// <summary>
    /// As it has no visual presence, this method is empty
    /// </summary>
    public override void SetMaterialDirty()
    {

    }


    /// <summary>
    /// As it has no visual presence, this method is empty
    /// </summary>
    public override void SetVerticesDirty()
    {

    }


    /// <summary>
    /// Rather than rendering a sprite, this clears the vertex (position) helper, which will block the rendering of the 
    /// sprite of this object, or the sprite below the mesh
    /// </summary>
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
