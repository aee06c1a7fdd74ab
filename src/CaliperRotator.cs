/*
 * Fits a brake caliper beside each wheel and builds the rims under each wheel. Awake finds the car
 * controller on this object or a parent, then makes one "_caliper" frame per child of wheels under
 * a new "Calipers" group. Update moves each frame to its wheel every frame and turns the front
 * pair by the controller's caliper angle. The rim model, paint material and colour come from the
 * PlayerValues entries stored under thisCarName. OnEnable and UpdateRims rebuild the rims, and
 * UpdateRimsColor only repaints the existing ones.
 */
using UnityEngine;

#pragma warning disable 649

/// <summary>
/// Places brake calipers on the wheels, turns the front ones with steering and sets up the rims.
/// </summary>
public class CaliperRotator : MonoBehaviour {

    /// <summary>
    /// Key for every PlayerValues lookup this component makes: CURRENTRIMS, RIMSPAINTTYPE and
    /// RIMSCOLOR.
    /// </summary>
    public string thisCarName;
    /// <summary>
    /// Each child of this transform is treated as a wheel. The children named FL, FR and RR fill
    /// their own slots, and any other name fills the rear-left slot.
    /// </summary>
    public Transform wheels;
    /// <summary>
    /// Indexed by the saved CURRENTRIMS value. Each prefab's child 0 must carry the Renderer that
    /// receives the paint material.
    /// </summary>
    public Transform[] rimPrefabs;
    public Transform brakePrefab;


    /// <summary>
    /// These four materials are ordered as the RIMSPAINTTYPE indices 0 to 3. For example, a saved
    /// value of 2 picks rimsMETALLIC.
    /// </summary>
    public Material rimsMATE;
    public Material rimsGLOSS;
    public Material rimsMETALLIC;
    public Material rimsCHROME;
    public float steerInput;
    public float maxAngle;

    private Material currMaterial;
    /// <summary>
    /// Each caliper frame is paired with its wheel (the W field). CreateCalipers fills these pairs
    /// and Update reads them, so Update depends on Awake having run first.
    /// </summary>
    Transform fl;
    Transform flW;
    Transform fr;
    Transform frW;
    Transform rr;
    Transform rrW;
    Transform rl;
    Transform rlW;

    RCC_CarControllerV3 car;

    void Awake () {

        // GetComponentInParent checks this object first and then its parents. If no controller is
        // found, reading steerAngle on the next line throws.
        car = GetComponentInParent<RCC_CarControllerV3>();
        maxAngle = car.steerAngle;
        CreateCalipers();
	}

    /// <summary>
    /// Each enable replaces the rim under every wheel with one of the saved model and paint.
    /// UpdateRims and UpdateRimsColor later address that rim as the wheel's child 0.
    /// </summary>
    private void OnEnable()
    {
        foreach (Transform wheel in wheels)
        {
            if (wheel.childCount > 0)
                Destroy(wheel.gameObject.transform.GetChild(0).gameObject);
            int rimsPicked = PlayerValues.elementInDataSet(thisCarName, "CURRENTRIMS");
            Material[] rimsMats = new Material[] { rimsMATE, rimsGLOSS, rimsMETALLIC, rimsCHROME };
            currMaterial = rimsMats[PlayerValues.elementInDataSet(thisCarName, "RIMSPAINTTYPE")];
            // The rim is spawned and then parented with worldPositionStays false. The local resets
            // below then place it exactly at the wheel's origin, unrotated and at unit scale.
            Transform createdRims = Instantiate(rimPrefabs[rimsPicked], transform.position, Quaternion.identity);
            createdRims.transform.SetParent(wheel, false);
            createdRims.gameObject.transform.GetChild(0).GetComponent<Renderer>().material = currMaterial;
            // The colour is written onto the shared material itself, not a per-renderer copy, so
            // every wheel, and anything else using that material, shows the same colour.
            currMaterial.color = colorConverter(PlayerValues.paintInDataSet(thisCarName, "RIMSCOLOR"));
            createdRims.transform.localRotation = Quaternion.identity;
            createdRims.transform.localPosition = Vector3.zero;
            createdRims.transform.localScale = Vector3.one;
        }
    }

    public void UpdateRimsColor()
    {
        foreach (Transform wheel in wheels)
        {
            Material[] rimsMats = new Material[] { rimsMATE, rimsGLOSS, rimsMETALLIC, rimsCHROME };
            int rimsPicked = PlayerValues.elementInDataSet(thisCarName, "CURRENTRIMS");
            currMaterial = rimsMats[PlayerValues.elementInDataSet(thisCarName, "RIMSPAINTTYPE")];
            wheel.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Renderer>().material = currMaterial;
            currMaterial.color = colorConverter(PlayerValues.paintInDataSet(thisCarName, "RIMSCOLOR"));
        }
    }

    public void UpdateRims()
    {
        Debug.Log("Updating rims");
        foreach (Transform wheel in wheels)
        {
            // Every wheel must already hold a rim as child 0 here, because GetChild(0) throws on a
            // wheel with no children.
            Destroy(wheel.gameObject.transform.GetChild(0).gameObject);
        }
        foreach (Transform wheel in wheels)
        {
            int rimsPicked = PlayerValues.elementInDataSet(thisCarName, "CURRENTRIMS");
            Material[] rimsMats = new Material[] { rimsMATE, rimsGLOSS, rimsMETALLIC, rimsCHROME };
            currMaterial = rimsMats[PlayerValues.elementInDataSet(thisCarName, "RIMSPAINTTYPE")];
            Transform createdRims = Instantiate(rimPrefabs[rimsPicked], transform.position, Quaternion.identity);
            createdRims.transform.SetParent(wheel, false);
            createdRims.gameObject.transform.GetChild(0).GetComponent<Renderer>().material = currMaterial;
            currMaterial.color = colorConverter(PlayerValues.paintInDataSet(thisCarName, "RIMSCOLOR"));
            createdRims.transform.localRotation = Quaternion.identity;
            createdRims.transform.localPosition = Vector3.zero;
            createdRims.transform.localScale = Vector3.one;
        }
        
    }

    void CreateCalipers()
    {
        // The frames live under this group, not under the wheels. This means they never inherit
        // the wheel's spin; they only copy its position in Update.
        GameObject frames = new GameObject("Calipers");
        frames.transform.SetParent(transform, false);
        frames.transform.localRotation = Quaternion.identity;
        frames.transform.localPosition = wheels.localPosition;
        frames.transform.localScale = Vector3.one;

        foreach (Transform f in wheels)
        {
            GameObject frame = new GameObject(f.name + "_caliper");
            frame.transform.SetParent(frames.transform, false);
            frame.transform.localRotation = Quaternion.identity;
            frame.transform.localPosition = f.localPosition;
            frame.transform.localScale = f.transform.localScale;

            Transform caliper = Instantiate(brakePrefab, transform.position, Quaternion.identity);
            caliper.SetParent(frame.transform, false);

            caliper.localPosition = Vector3.zero;

            // Matching is by exact name. If there are more than four wheels, the later ones
            // overwrite the rear-left slot.
            if (f.name == "FL")
            {
                fl = frame.transform;
                flW = f;
            }
            else if (f.name == "FR")
            {
                fr = frame.transform;
                frW = f;
            }
            else if (f.name == "RR")
            {
                rr = frame.transform;
                rrW = f;
            }
            else
            {
                rl = frame.transform;
                rlW = f;
            }
        }
    }

    void Update()
    {
        fl.position = flW.position;
        // The rotation is set as local yaw relative to the Calipers group, so the front calipers
        // turn with the steering. The rear calipers only follow their wheels' positions.
        fl.localRotation = Quaternion.Euler(0, car.caliperRotationAngle, 0);
        fr.position = frW.position;
        fr.localRotation = Quaternion.Euler(0, car.caliperRotationAngle, 0);
        rr.position = rrW.position;
        rl.position = rlW.position;
    }

    Color colorConverter(string color)
    {
        // Parses dot-separated integer percentages. For example, "0.0.100" gives (0, 0, 1), which
        // is blue with alpha 1.
        string[] tmp = color.Split('.');
        Color rColor = new Color(System.Convert.ToInt32(tmp[0]) / 100.0f, System.Convert.ToInt32(tmp[1]) / 100.0f, System.Convert.ToInt32(tmp[2]) / 100.0f);
        return rColor;
    }
}
