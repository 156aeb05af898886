/*
 * Keeps a pool of gift objects and drops them one at a time from above the screen between the two
 * towers. Start fills the pool and schedules the first drop after 3 seconds; each drop moves a
 * gift from the inactive list to the active list, and ReturnToPool moves it back and schedules the
 * next drop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Instance_gifts : MonoBehaviour
{

    static Instance_gifts _Self;
    public GameObject[] gifts_refrenc;
    public List<GameObject> disable_gifts_prefabs = new List<GameObject>();

    public List<GameObject> enable_gifts_prefabs = new List<GameObject>();

    public GameObject wave_tower_left;
    public GameObject wave_tower_right;

    
	// Use this for initialization
	void Start ()
    {
        StartCoroutine(instance_loop(3));
        _Self = this;
        GameObject Pool = new GameObject("Pool");
        // Spawn point: horizontal screen centre, 1 unit above the top edge, so pooled gifts wait
        // out of view.
        Vector3 pos_instance = new Vector3((CameraFixer.Reference.worldScreenLeft + CameraFixer.Reference.worldScreenRight) / 2, CameraFixer.Reference.worldScreenTop + 1f, 0);
        for (int a = 0; a < gifts_refrenc.Length; a++)
        {
            for (int i = 0; i < 7; i++)
            {
                GameObject g_obj = Instantiate(gifts_refrenc[a], pos_instance, gifts_refrenc[a].transform.rotation);
                disable_gifts_prefabs.Add(g_obj);

                g_obj.transform.parent = Pool.transform;

            }
        }


    }
    public static Instance_gifts Reference
    {
        get
        {
            return _Self;
        }
    }
	
	public IEnumerator instance_loop(float t)
    {
        yield return new WaitForSeconds(t);
        instance_new_gift();
    }
    public void instance_new_gift()
    {
        if (GameOver.Self_.GamePause)
        {
            return;
        }
        
        int rand = 0;
        int rand2 = Random.Range(0, 10);
        // Draws 0 to 9, so 4 in 10 drops pick from the whole inactive list and the rest from index
        // 7 on; right after Start the first seven entries are the copies of the first prefab.
        if(rand2 <= 3)
        {
             rand = Random.Range(0, disable_gifts_prefabs.Count);
        }
        else
        {
            rand = Random.Range(7, disable_gifts_prefabs.Count);
        }
        GameObject gi = disable_gifts_prefabs[rand];
        gi.SetActive(true);
        // Random x between the two towers, 2 units in from each; the height stays above the
        // screen.
        gi.transform.position = new Vector3(Random.Range(wave_tower_left.transform.position.x + 2, wave_tower_right.transform.position.x - 2), gi.transform.position.y, gi.transform.position.z);
        gi.GetComponent<Rigidbody2D>().gravityScale = 1;
        enable_gifts_prefabs.Add(disable_gifts_prefabs[rand]);
        disable_gifts_prefabs.RemoveAt(rand);
        StartCoroutine(gi.GetComponent<gifts_controller>().open_parachute(1.2f));
    }

    public void ReturnToPool(GameObject gift)
    {
        gift.SetActive(false);
        disable_gifts_prefabs.Add(gift);
        enable_gifts_prefabs.Remove(gift);
        gift.transform.position = new Vector3(gift.transform.position.x, CameraFixer.Reference.worldScreenTop + 1f, 0);
        // Random.Range with int bounds excludes the upper one, so the next drop waits 1 or 2
        // seconds.
        StartCoroutine(instance_loop(Random.Range(1, 3)));
    }

}
