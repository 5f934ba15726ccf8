/*
 * Shows a qubit on a Bloch sphere. Theta and phi typed into two fields rotate this object. The
 * selected gate from matrices is applied to that state, and the sphere transform is rotated to the
 * result. Rotation and ChangeGate both end in Transform, which re-reads the fields. Update resets
 * both rotations and clears the fields while the image is untracked or root shows a different
 * child.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Bloch : MonoBehaviour
{
    /// <summary>
    /// Minimal complex number, enough for 2x2 gate products: sum, product, magnitude and argument.
    /// </summary>
    struct Complex
    {
        public float real, imaginary;

        public Complex(float real, float imaginary)
        {
            this.real = real;
            this.imaginary = imaginary;
        }

        public static Complex operator +(Complex one, Complex two)
        {
            return new Complex(one.real + two.real, one.imaginary + two.imaginary);
        }

        public static Complex operator *(Complex one, Complex two)
        {
            return new Complex(one.real * two.real - one.imaginary * two.imaginary, one.imaginary * two.real + one.real * two.imaginary);
        }

        public override string ToString()
        {
            return string.Format("{0} + {1}i", real, imaginary);
        }

        public float mag()
        {
            return Mathf.Sqrt(Mathf.Pow(real, 2) + Mathf.Pow(imaginary, 2));
        }

        public float angle()
        {
            return Mathf.Atan2(imaginary, real);
        }
    }

    public TMP_InputField theta;
    public TMP_InputField phi;
    public Transform sphere;
    public DefaultTrackableEventHandler image;
    public Root root;
    public int child;

    private int gate;

    /// <summary>
    /// Each row is a 2x2 gate flattened as m00, m01, m10, m11, and gate picks the row. The rows in
    /// order are Hadamard, Pauli X, Y and Z, then phase S and T.
    /// </summary>
    Complex[,] matrices = new Complex[,]{{new Complex(1f / Mathf.Sqrt(2f), 0), new Complex(1f / Mathf.Sqrt(2f), 0), new Complex(1f / Mathf.Sqrt(2f), 0), new Complex(-1f / Mathf.Sqrt(2f), 0)},
                                        {new Complex(0f, 0), new Complex(1f, 0), new Complex(1f, 0), new Complex(0f, 0)},
                                        {new Complex(0f, 0), new Complex(0f, -1f), new Complex(0f, 1f), new Complex(0f, 0)},
                                        {new Complex(1f, 0), new Complex(0f, 0), new Complex(0f, 0), new Complex(-1f, 0)},
                                        {new Complex(1f, 0), new Complex(0f, 0), new Complex(0f, 0), new Complex(0f, 1f)},
                                        {new Complex(1f, 0), new Complex(0f, 0), new Complex(0f, 0), new Complex(1f / Mathf.Sqrt(2f), 1f / Mathf.Sqrt(2f))}};

    public void Rotation()
    {
        // An empty or non-numeric field, as Update leaves them, counts as 0.
        float.TryParse(theta.text, out float thetaDeg);
        float.TryParse(phi.text, out float phiDeg);
        transform.localEulerAngles = new Vector3(0f, -thetaDeg, phiDeg);
        Transform();
    }

    public void ChangeGate(int newGate)
    {
        gate = newGate;
        Transform();
    }

    private void Transform()
    {
        // Without a sphere there is nothing to display, so the gate math is skipped.
        if (!sphere)
        {
            return;
        }

        float.TryParse(theta.text, out float thetaDeg);
        float.TryParse(phi.text, out float phiDeg);
        float thetaRad = thetaDeg * Mathf.Deg2Rad;
        float phiRad = phiDeg * Mathf.Deg2Rad;
        // components
        Complex a = new Complex(Mathf.Cos(thetaRad / 2), 0);
        Complex b = new Complex(Mathf.Sin(thetaRad / 2) * Mathf.Cos(phiRad), Mathf.Sin(thetaRad / 2) * Mathf.Sin(phiRad));
        // current state
        Complex aa = a * matrices[gate, 0] + b * matrices[gate, 1];
        Complex bb = a * matrices[gate, 2] + b * matrices[gate, 3];
        // set angles
        float newTheta = Mathf.Acos(aa.mag()) * 2;
        float newPhi = bb.angle() - aa.angle();

        // On a NaN angle the sphere keeps its previous rotation.
        if (!(float.IsNaN(newTheta) || float.IsNaN(newPhi)))
        {
            sphere.localEulerAngles = new Vector3(0f, -newTheta * Mathf.Rad2Deg, newPhi * Mathf.Rad2Deg);
        }
    }

    void Update()
    {
        // root.active holds the index of the shown child, compared against this object's child.
        if ((image && !image.tracking) || (root && root.active != child))
        {
            transform.localRotation = Quaternion.identity;
            if (sphere)
            {
                sphere.localRotation = Quaternion.identity;
            }
            theta.text = phi.text = string.Empty;
        }
    }
}
