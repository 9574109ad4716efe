using System.Collections.Generic;

/// <summary>
/// Specialized queue where element can be inserted earlier in the queue.
/// </summary>
/// <typeparam name="T">The data type of the queue element.</typeparam>
public class ActionEventPriorityQueue<T> where T : class
{
    public List<T>  PriorityQueue = new List<T>();

    /// <summary>
    /// Gets the next element in the queue and removes it from the queue.
    /// </summary>
    /// <returns></returns>
    public T GetNextQueueElement()
    {
        // An empty queue returns null rather than throwing.
        if(PriorityQueue.Count == 0)
        {
            return null;
        }

        T element = PriorityQueue[0];
        // Removing index 0 shifts every remaining element, so each call costs time proportional to
        // the queue length.
        PriorityQueue.RemoveAt(0);

        return element;
    }

    /// <summary>
    /// Insert a new element in the first position in the queue.
    /// </summary>
    /// <param name="aElementToAdd">The element that should be inserted.</param>
    public void AddElementToBeginningOfQueue(T aElementToAdd)
    {
        PriorityQueue.Insert(0, aElementToAdd);
    }

    /// <summary>
    /// Hook the specified element before the injected one.
    /// </summary>
    /// <param name="aElementToAdd">The element that should be inserted.</param>
    /// <param name="aElement">The element where the new queue element will be hooked in front of.</param>
    public void AddElementToQueue(T aElementToAdd, T aElement = null)
    {
        // Defaults to appending at the end; the same applies when aElement is null or not found.
        int indexInsertion = PriorityQueue.Count;

        if(aElement != null)
        {
            // IndexOf uses Equals, so the first matching element wins when duplicates exist.
            int indexElementFound = PriorityQueue.IndexOf(aElement);
            if(indexElementFound != -1)
            {
                indexInsertion = indexElementFound;
            }
        }

        PriorityQueue.Insert(indexInsertion, aElementToAdd);
    }

    /// <summary>
    /// Check if there is still an element in the queue
    /// </summary>
    /// <returns>true or false depending if there are element left.</returns>
    public bool IsQueueEmpty()
    {
        return PriorityQueue.Count == 0;
    }
}
