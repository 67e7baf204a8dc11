/*
 * Provides cursor operations as public methods for other scripts to call. As shown, their bodies
 * do no work, and the ClickEffect coroutine only waits a quarter second and then ends.
 */
using UnityEngine;
using System.Collections;

public class A0016_MousePointer : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (!Application.isEditor && Application.isWebPlayer)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void PlayClickEffect()
    {

    }

    public void ChangeTexture(int textureNr)
    {
    }
    IEnumerator ClickEffect()
    {

        yield return new WaitForSeconds(0.25f);
    }

    public void ResetTexture()
    {
    }

    public void AttachCursor(Transform parentObject, Vector3 attachedPosition)
    {
    }
    public void DetachCursor()
    {
    }

    public void ShowCursor(bool show)
    {
    }
}
