using UnityEngine;

/// <summary>
/// One Z of a drowsy character (added by StayAwakeCharacter.Znarka, under the character). It rises
/// to the pile that hangs under the character's "ZSvikt", lands in it (the character's sleep
/// progress goes up), and a tap takes it away (the character stays awake a little longer).
/// </summary>
public class StayAwakeZScript : MonoBehaviour
{
    /// <summary>
    /// Seconds since the Z appeared; a tap records it as the player's speed.
    /// </summary>
    public float lifetime;
    /// <summary>
    /// True once the Z has landed in the pile under ZSvikt.
    /// </summary>
    public bool isInTop;

    private StayAwakeCharacter character;
    private StayAwakeMain sam;
    private Transform zSvikt;
    private Color startColor;
    private bool removing;

    // World units a second; the code names no speed.
    private float riseSpeed = 80.0f;
    private float easeOutTime = 0.3f;

    void Awake()
    {
        // Znarka has parented the Z to its character before adding this script.
        character = transform.parent.GetComponent<StayAwakeCharacter>();
        zSvikt = transform.parent.FindChild("ZSvikt");
        sam = Camera.main.gameObject.GetComponent<StayAwakeMain>();
        // It starts at the character, at the prefab's depth.
        transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y, transform.position.z);
        startColor = renderer.material.color;
        // Taps find it by this collider, which takes the size of its sprite.
        gameObject.AddComponent<BoxCollider>();
    }

    void Start()
    {
        // A new Z changes the places in the queue of the rising ones.
        character.CallReColorOnAll();
    }

    void Update()
    {
        if (removing)
        {
            return;
        }
        lifetime += Time.deltaTime;

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000) && hit.collider.gameObject == gameObject)
            {
                Tapped();
                return;
            }
        }

        // Rising, it heads for the first free place of the pile; landed, it keeps to its own
        // place, so the pile closes up when a Z leaves it.
        Vector3 target = PilePlace(isInTop ? PlaceInPile() : PileCount());
        transform.position = Vector3.MoveTowards(transform.position, target, riseSpeed * Time.deltaTime);
        if (!isInTop && transform.position == target)
        {
            Land();
        }
    }

    private void Land()
    {
        transform.parent = zSvikt;
        isInTop = true;
        character.IncreaseSleepLevelProgress();
        character.CallReColorOnAll();
    }

    private void Tapped()
    {
        sam.GetZLifeTimeHistory().Add(lifetime);
        // It leaves its character at once, so the pile and the character's count of Zs drop now.
        transform.parent = null;
        isInTop = false;
        character.IncreaseZClick();
        character.CallReColorOnAll();
        RemoveWithEase();
    }

    /// <summary>
    /// Place i of the pile: the first just under ZSvikt, each next one a Z's height lower.
    /// </summary>
    private Vector3 PilePlace(int i)
    {
        float height = renderer.bounds.size.y;
        Vector3 p = zSvikt.position - Vector3.up * height * (i + 0.5f);
        p.z = transform.position.z;
        return p;
    }

    private int PileCount()
    {
        int n = 0;
        for (int i = 0; i < zSvikt.GetChildCount(); i++)
        {
            if (zSvikt.GetChild(i).GetComponent<StayAwakeZScript>() != null)
            {
                n++;
            }
        }
        return n;
    }

    private int PlaceInPile()
    {
        int n = 0;
        for (int i = 0; i < zSvikt.GetChildCount(); i++)
        {
            Transform child = zSvikt.GetChild(i);
            if (child == transform)
            {
                break;
            }
            if (child.GetComponent<StayAwakeZScript>() != null)
            {
                n++;
            }
        }
        return n;
    }

    /// <summary>
    /// Colours the Z by its place in the character's queue of rising Zs.
    /// </summary>
    public void ReColor()
    {
        // The code names no colours: place 0 (the youngest rising Z, and every landed one) keeps
        // the prefab's colour, each later place is a quarter more transparent.
        int place = character.GetMyQueueNumber(gameObject);
        Color c = startColor;
        c.a = startColor.a * (1.0f - 0.25f * place);
        renderer.material.color = c;
    }

    /// <summary>
    /// Shrinks the Z away and destroys it; it takes no more taps.
    /// </summary>
    public void RemoveWithEase()
    {
        removing = true;
        Destroy(collider);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", easeOutTime, "easetype", iTween.EaseType.easeInBack));
        Destroy(gameObject, easeOutTime);
    }
}
