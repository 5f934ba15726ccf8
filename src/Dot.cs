/*
 * Places and colors one dot of a surface plot from its x,z position. ResetColor greys out dots
 * below a height fraction.
 */
using UnityEngine;

public class Dot : MonoBehaviour
{
    public float maxHeight;
    [HideInInspector]
    public bool floating;
    
    private float y;    // amount of entanglement

    void Start()
    {
        float x = transform.localPosition.x;
        float z = transform.localPosition.z;

        // Sum of the squared sinc and squared cosine of x/5 and z/5, times 5. At zero the sinc
        // limit 1 avoids 0/0, so the origin gets (1+1+1+1)·5 = 20.
        y = (Mathf.Pow(x == 0 ? 1 : Mathf.Sin(x / 5f) / (x / 5f), 2) + Mathf.Pow(z == 0 ? 1 : Mathf.Sin(z / 5f) / (z / 5f), 2) 
            + Mathf.Pow(Mathf.Cos(x / 5f), 2) + Mathf.Pow(Mathf.Cos(z / 5f), 2)) * 5f;
        if(floating)
        {
            transform.localPosition = new Vector3(x, y, z);
        }
        
        // Hue = ((1 − y/maxHeight)·0.95)²: 0 (red) at maxHeight and 0.9025 at y = 0.
        GetComponent<Renderer>().material.color = Color.HSVToRGB(Mathf.Pow((1f - y / maxHeight) * 0.95f, 2f), 1f, 1f);
    }

    public void ResetColor(float percentage)
    {
        // Dots at or above the percentage of maxHeight get their height color back. A percentage
        // of 0 restores every dot when maxHeight is positive, since y is a sum of squares.
        if(y / maxHeight >= percentage)
        {
            GetComponent<Renderer>().material.color = Color.HSVToRGB(Mathf.Pow((1f - y / maxHeight) * 0.95f, 2f), 1f, 1f);
        }
        else
        {
            Material material = GetComponent<Renderer>().material;
            // HSVToRGB returns alpha 1, so the grey is set first and then copied with alpha 0.1.
            material.color = Color.HSVToRGB(0f, 0f, 0.8f);
            material.color = new Color(material.color.r, material.color.g, material.color.b, 0.1f);
        }
    }
}
