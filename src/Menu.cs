/*
 * Abstract screen base with empty overridable update, start and enable hooks.
 */
using UnityEngine;

public abstract class Menu : MonoBehaviour {
	
	public virtual void MyUpdate(){}
	public virtual void MyStart(){}
	public virtual void MyEnable(){}
}
