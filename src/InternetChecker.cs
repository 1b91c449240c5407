/*
 * Records whether the internet is reachable, at Start and again whenever CheckInternet is called.
 */
using UnityEngine;

public class InternetChecker : MonoBehaviour
{
    public bool IntenetAvalable = false;

    void Start()
    {
        CheckInternet();
    }

    public void CheckInternet()
    {
        IntenetAvalable = Application.internetReachability != NetworkReachability.NotReachable;
    }
}
