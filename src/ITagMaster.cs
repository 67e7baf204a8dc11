using UnityEngine;
using System.Collections.Generic;

/**
 * This interface is implemented by the TagMaster class.
 * It should be the central class which deals with tags.
 * 
 * Howto
 * TagMaster.Instance.Tag(ship.gameObject, "SHIP");
 * GameObject test = TagMaster.Instance.FindByTag("SHIP");
 */ 
public interface ITagMaster {
    /// <summary>
    /// Tags here are strings kept by the implementer, separate from Unity's single GameObject tag,
    /// so one object can hold several.
    /// </summary>
    void Tag( GameObject gameObject, string tag);
    void Tag( List< GameObject > gameObjects, string tag );
    void PrintTagToGameObjects();
    void PrintGuidToTags();
    List< string > GetTags( GameObject gameObject );
    /// <summary>
    /// Returns one object for the tag; FindAllByTag returns every match.
    /// </summary>
    GameObject FindByTag( string tag );
    List< GameObject > FindAllByTag( string tag );
    void UnTag( GameObject gameObject, string tag );
    void UnTag( List< GameObject > gameObjects, string tag );
    void ClearTags( GameObject gameObject );
    void ClearTags( List< GameObject > gameObjects );
    /// <summary>
    /// Clears every tag mapping held by the implementer.
    /// </summary>
    void Reset();
}
