/*
 * A bare singleton component whose Hello method logs "Hello".
 */
using UnityEngine;

public class ConcreteSingleton : SingletonUnity<ConcreteSingleton> {

    protected ConcreteSingleton() { }

    public void Hello()
    {
        Debug.Log("Hello");
    }
}
