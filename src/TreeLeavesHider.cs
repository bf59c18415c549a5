/*
 * Start and Update have empty bodies, so this component performs no work.
 */
using UnityEngine;

public class TreeLeavesHider : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
