/*
 * Base component for pooled objects. It keeps its resource path and offers empty virtual hooks for
 * subclasses, and Return hands the object back to the shared pooler, either at once or after a
 * delay.
 */
using UnityEngine;
using System.Collections;
using Model;

public class GoItem : MonoBehaviour
{
    public string resourcePath { get; set; }

    public virtual void Prepare()
    {
    }

    public virtual void OnGettingOutPool()
    {
    }

    public virtual void OnGoingIntoPool()
    {
    }

    public virtual void Return()
    {
        Service.goPooler.Return(this);
    }

    public virtual void Return(float delay)
    {
        // The delay runs as a coroutine on this component, so Unity stops it if the GameObject is
        // deactivated first.
        StartCoroutine(ReturnInternal(delay));
    }

    IEnumerator ReturnInternal(float dealy)
    {
        yield return new WaitForSeconds(dealy);
        Service.goPooler.Return(this);
    }
}
