/*
 * Raises the text two units by default, then destroys it after DestroyTime seconds.
 */
using TMPro;
using UnityEngine;

public class FloatingText : MonoBehaviour
{
    public float DestroyTime;
    public Vector3 offset = new Vector3(0, 2, 0);

    private void Start()
    {
        Destroy(gameObject, DestroyTime);
        transform.localPosition += offset;
    }
}
