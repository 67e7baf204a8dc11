/*
 * Chooses which of two mirrored body and weight setups is active when the character is created.
 * MirrorPippi activates the mirror copies and renames them. UnMirrorPippi activates the originals
 * and leaves all names unchanged. Each choice records the body it enabled in renderThese and the
 * one it disabled in dontRenderThese. RenderThisShit uses those lists to toggle renderers
 * depending on whether the fall animation is playing. The controller reads the goal points below
 * as the end positions for each walking direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class A0016_PippiMirrorInitiation : MonoBehaviour
{

    List<GameObject> renderThese;
    List<GameObject> dontRenderThese;

    GameObject myGameObject;
    Transform myTransform;

    /// <summary>
    /// The controller uses leftGoalPoint when walking right to left and rightGoalPoint when walking
    /// left to right.
    /// </summary>
    public float leftGoalPoint = -5.133f;
    public float rightGoalPoint = 3.299f;

    public A0016_PippiAnim anim;

    void Awake()
    {
        renderThese = new List<GameObject>();
        dontRenderThese = new List<GameObject>();
        myTransform = transform;
        myGameObject = gameObject;
    }

    public void MirrorPippi()
    {
        // With rename, each name loses "Mirror" or gains "Beltalix", so the enabled set always ends
        // up named Pippi_Body and Weight for later lookups.
        dontRenderThese.Add(MirrorThat(myTransform.FindChild("Pippi_Body").gameObject, false, true));
        MirrorThat(myTransform.FindChild("Weight").gameObject, false, true);
        renderThese.Add(MirrorThat(myTransform.FindChild("Pippi_BodyMirror").gameObject, true, true));
        MirrorThat(myTransform.FindChild("WeightMirror").gameObject, true, true);
    }
    public void UnMirrorPippi()
    {
        renderThese.Add(MirrorThat(myTransform.FindChild("Pippi_Body").gameObject, true, false));
        MirrorThat(myTransform.FindChild("Weight").gameObject, true, false);
        dontRenderThese.Add(MirrorThat(myTransform.FindChild("Pippi_BodyMirror").gameObject, false, false));
        MirrorThat(myTransform.FindChild("WeightMirror").gameObject, false, false);
    }

    /// <summary>
    /// For example, "Pippi_BodyMirror" becomes "Pippi_Body", and "Pippi_Body" becomes
    /// "Pippi_BodyBeltalix". A collider on the object itself is toggled instead of its renderers,
    /// and then no renderers change. The object is returned so callers can record it in a list.
    /// </summary>
    private GameObject MirrorThat(GameObject g, bool boolean, bool rename)
    {
        if(rename)
        {
            if (g.name.Contains("Mirror"))
                g.name = g.name.Replace("Mirror", string.Empty);
            else
                g.name += "Beltalix";            
        }

        Collider col = g.GetComponent<Collider>();
        if (col != null)
        {
            col.enabled = boolean;
                
        }
        else
        {
            Renderer[] renderchildren = g.GetComponentsInChildren<Renderer>();
           
            foreach (Renderer render in renderchildren)
            {
                render.enabled = boolean;
            }
        }

        return g;
    }

    private void RenderThisShit()
    {
        // While the fall animation plays, only the enabled body is hidden, and dontRenderThese is
        // left as it is.
        if (!anim.isPlaying_Fall_anim)
        {
            foreach (GameObject g in renderThese)
            {
                Renderer[] renderers = g.GetComponentsInChildren<Renderer>();

                foreach (Renderer render in renderers)
                {
                    render.enabled = true;
                }
            }

            foreach (GameObject g in dontRenderThese)
            {
                Renderer[] renderers = g.GetComponentsInChildren<Renderer>();

                foreach (Renderer render in renderers)
                {
                    render.enabled = false;
                }
            }
        }
        else
        {
            foreach (GameObject g in renderThese)
            {
                Renderer[] renderers = g.GetComponentsInChildren<Renderer>();

                foreach (Renderer render in renderers)
                {
                    render.enabled = false;
                }
            }
        }
    }


    void Update()
    {

    }
}
