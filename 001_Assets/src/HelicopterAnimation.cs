/*
 * Spins a helicopter's propellers and rotors. Start looks up parts under model/bodyObject/body. It
 * takes vint_01 always, and vint_02, vint_back, rotor and rotor_back only if present. Each missing
 * part leaves an empty array, so Update can loop without null checks. Update turns every part at
 * 1000 degrees per second of unscaled time, about 16.7 degrees a frame at 60 fps.
 */
using UnityEngine;

public class HelicopterAnimation : MonoBehaviour
{

    private Transform[] rotors;
    private Transform[] rotorsBack;
    private Transform[] vints;
    private Transform[] vintsBack;

    private void Start()
    {
        // The model/bodyObject/body path must exist, since each FindChild result is used without a
        // check, and vint_01 is taken as present.
        if (this.transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_02") == null)
        {
            this.vints = new Transform[1];
            this.vints[0] = this.transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_01");
        }
        else
        {
            this.vints = new Transform[2];
            this.vints[0] = this.transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_01");
            this.vints[1] = this.transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_02");
        }


        if (this.transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_back") == null)
        {
            this.vintsBack = new Transform[0];
        }
        else
        {
            this.vintsBack = new Transform[1];
            this.vintsBack[0] = this.transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("vint_back");
        }

        if (this.transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("rotor") == null)
        {
            this.rotors = new Transform[0];
        }
        else
        {
            this.rotors = new Transform[1];
            this.rotors[0] = this.transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("rotor");
        }
        
        if (this.transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("rotor_back") == null)
        {
            this.rotorsBack = new Transform[0];
        }
        else
        {
            this.rotorsBack = new Transform[1];
            this.rotorsBack[0] = this.transform.FindChild("model").FindChild("bodyObject").FindChild("body").FindChild("rotor_back");
        }
    }

    private void Update() 
    {
        for (int i = 0; i < this.vints.Length; i++)
        {
            // Even-indexed vints turn positively and odd ones negatively about the local forward
            // axis, so two vints spin in opposite directions.
            if (i%2 == 0)
            {
                this.vints[i].Rotate(Vector3.forward, 1000f * Time.unscaledDeltaTime);
            }
            else
            {
                this.vints[i].Rotate(Vector3.forward, -1000f * Time.unscaledDeltaTime);
            }
        }


        // Tail parts turn about their local up axis instead.
        foreach (Transform vintsback in this.vintsBack)
        {
            vintsback.Rotate(Vector3.up, 1000f * Time.unscaledDeltaTime);
        }

        foreach (Transform rotor in this.rotors)
        {
            rotor.Rotate(Vector3.forward, 1000f * Time.unscaledDeltaTime);
        }

        foreach (Transform rotorback in this.rotorsBack)
        {
           rotorback.Rotate(Vector3.up, 1000f * Time.unscaledDeltaTime);
        }
    }
}
