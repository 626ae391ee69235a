using UnityEngine;
using System;
using System.Collections.Generic;

//A clunky implementation of a priority queue

public class PriorityQueue <t> {

	private List<t> itemsInQueue = new List<t>();
	private List<int> itemPriorities = new List<int>();

	public PriorityQueue(){
	}

	/// <summary>
	/// An item already in the queue is not added twice. Its entry is found with Equals and only its
	/// priority is replaced.
	/// </summary>
	public void push(int priority, t item){
        if (!itemsInQueue.Contains(item))
        {
            itemsInQueue.Add(item);
            itemPriorities.Add(priority);
        }      
        else
        {
            for (int i = 0; i < itemsInQueue.Count; i++)
            {
                if (itemsInQueue[i].Equals(item))
                {
                    itemPriorities[i] = priority;
                    break;
                }
            }
        }

		
	}

	/// <summary>
	/// Removes and returns the item with the smallest priority; ties go to the earliest inserted. An
	/// empty queue gives index -1 and throws, so check isEmpty first.
	/// </summary>
	public t pop(){
		int low = int.MaxValue;
		int index = -1;
		for(int i=0; i<itemPriorities.Count; i++){
			if(itemPriorities[i] < low){
				index = i;
				low = itemPriorities[i];
			}
		}
		t returnMe = itemsInQueue[index];
		itemsInQueue.RemoveAt(index);
		itemPriorities.RemoveAt(index);
		return returnMe;
		
	}

	public bool isEmpty(){
		return itemsInQueue.Count == 0;
	}

	public bool contains(t item){
		return itemsInQueue.Contains(item);
	}

}
