/*
 * When the object is disabled, scatters 1 to 4 pooled coins around it, each within 0.75 units on x
 * and y.
 */
using UnityEngine;

public class Drop : MonoBehaviour
{
    [SerializeField] private GameObject collectDrop;
    public int dropCount;
    public Vector3 offset;

    private void Start()
    {
        // The integer Random.Range excludes 5, and the count is rolled only once, in Start.
        dropCount = Random.Range(1,5);
    }
    private void OnDisable()
    {
        DropLoot();
    }
    private void DropLoot()
    {
       
        for(int i = 0; i < dropCount; i++)
        {
            // The offset field is reassigned for each coin, so after the loop it holds only the
            // last coin's offset.
            offset = new Vector3(Random.Range(-0.75f, 0.75f), Random.Range(-0.75f, 0.75f));
            GameObject tmp = ObjectPool.instance.GetPoolObj(ObjType.Coin);
            if(tmp != null)
            {
                // The two-argument Vector3 sets z to 0.
                tmp.transform.position = new Vector3(transform.position.x + offset.x, transform.position.y + offset.y);
                tmp.transform.rotation = Quaternion.identity;
                tmp.SetActive(true);
            }
        }
    }
}
