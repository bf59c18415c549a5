using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class TreeLeavesHider : MonoBehaviour
{
    public TreeLeavesHider()
    {
    }

    /// <summary>
    /// Start and Update have empty bodies, so this component changes nothing at runtime.
    /// </summary>
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
