/*
 * Swaps one material slot on this object's renderer for the color saved in PlayerPrefs for
 * CurrentVehicle and keeps every other slot.
 */
using UnityEngine;

public class ColorizeVehicle : MonoBehaviour
{
    public int CurrentVehicle = 0;
    public int MaterialIndex;
    public Material[] AvailableMaterials;
    // Start is called before the first frame update
    void Start()
    {
        Renderer rend = GetComponent<Renderer>();
        Material[] materials = new Material[rend.materials.Length];
        for (int i = 0; i < materials.Length; i++)
        {
            if (i == MaterialIndex)
            {
                // The stored int indexes AvailableMaterials; a missing key makes GetInt return 0,
                // which selects the first material.
                materials[i] = AvailableMaterials[PlayerPrefs.GetInt("selectedcolor_vehicle_id=" + CurrentVehicle)];
            }
            else
            {
                materials[i] = rend.materials[i];
            }
        }
        // A whole new array is assigned because changing an element of the array returned by
        // materials does not reach the renderer.
        rend.sharedMaterials = materials;
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
