/*
 * Shows exactly one GameObject from list at a time and pages through them left or right, wrapping
 * around at both ends.
 */
using UnityEngine;
using System.Collections.Generic;


public class Log : MonoBehaviour
{
    public int order = 0;
    public List<GameObject> list = new List<GameObject>();



    public void Start()
    {
        for(int i=0; i<list.Count; i++)
        {
            list[i].SetActive(false);
        }


        // order must be a valid index into list at Start; its inspector value picks the first page
        // shown.
        list[order].SetActive(true);

    }

	public void TurnRight()
	{
        list[order].SetActive(false);
        
        order++;
        
        // Wraps past the last entry back to the first, e.g. with 3 entries order 2 becomes 0.
        if (order >= list.Count)
        {
            order = 0;
        }
        
        list[order].SetActive(true);
	}

	public void TurnLeft()
	{
        list[order].SetActive(false);
        
        order--;
        
        if (order < 0)
        {
            // Wraps below the first entry to the last, e.g. with 3 entries order 0 becomes 2.
            order = list.Count - 1;
        }
        
        list[order].SetActive(true);
	}
    
    public void Test()
    {
        Debug.Log("button");
    }
}
