/*
 * Pet panel that only hides itself when its Exit button is clicked.
 */
using UnityEngine;

public class Menu_pet : MonoBehaviour {
    public GameObject Exit;

    void Start()
    {
        UIEventListener.Get(Exit).onClick = Exit_OnClick;
    }
    private void Exit_OnClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
    void Update()
    {
    }
}
