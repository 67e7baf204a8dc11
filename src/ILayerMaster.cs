using UnityEngine;

/// <summary>
/// Layer names map to Unity layer indices, which range 0 to 31; -1 signals failure from AddLayer.
/// </summary>
public interface ILayerMaster {
    /** 
     * Adds a layer to the game and return the layer number.
     * If the layer already exists, it will simply return the layer value.
     * You need to restart the game to see the effect of adding a new layer.
     */
    int GetLayer( string layerName );
    /** 
     * Adds a layer to the game and return the layer number.
     * If the layer already exists, it will try to find an open slot.
     * If no open slots exists, the method will return -1.
     * You need to restart the game to see the effect of adding a new layer. 
     */
    int AddLayer( string layerName );
    /** Removes a layer from input. */
    int RemoveLayer( string layerName );
    /** Returns a LayerMask which is inclusive to the layer names input. */
    LayerMask GetInclusiveMask( int[] layerIds );
    /// <summary>
    /// Single-layer convenience form of the array overload.
    /// </summary>
    LayerMask GetInclusiveMask( int layerId );
    /** Returns a LayerMask which is exclusive to the layer names input. */
    LayerMask GetExclusiveMask( int[] layerIds );
    /// <summary>
    /// Single-layer convenience form of the array overload; the mask includes every layer except
    /// the given one.
    /// </summary>
    LayerMask GetExclusiveMask( int layerId );
    /** 
     * Resets the Layers and LayersTagMap dictionaries to default values. 
     * Changes in Unity layers are immediate but the game
     * needs to be restarted before seeing any changes.
     */
     void Reset();
     /** Prints all layers to the console. */
     void PrintLayers();
}
