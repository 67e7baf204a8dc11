/*
 * Each press of the Space key puts either coat or dress on annika, alternating between the two on
 * each press.
 */
using UnityEngine;

public class CharacterTesting : MonoBehaviour {

    public Character annika;
    public Clothes coat;
    public Clothes dress;
    bool wearDress = false;

    void Awake()
    {
    }


	void Update () {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Because wearDress starts false, the first press puts on the coat.
            if (wearDress)
            {
                annika.PutOnClothes(dress);
                wearDress = false;
            }
            else
            {
                annika.PutOnClothes(coat);
                wearDress = true;
            }
        }
	}
}
