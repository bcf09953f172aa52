/*
 * Base for pooled objects; the pool rejects the default empty type string.
 */
using System;
using UnityEngine;

public class PoollableObject:MonoBehaviour
{
public virtual void resetObject(){}
public virtual String getPoolObjectType(){return String.Empty;}
}
