/*
 * At startup, ahead of scripts with a higher execution order such as AdsManager at -50, asks
 * Firebase to check and fix its dependencies asynchronously and logs an error unless the status is
 * Available.
 */
using Firebase;
using UnityEngine;
using UnityEngine.Events;

[DefaultExecutionOrder(-200)]
public class FireBaseInit : MonoBehaviour
{
    static System.Action<System.Threading.Tasks.Task<DependencyStatus>> bi;

    private void Awake()
    {
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            // Reading Result throws inside the continuation if the check task faulted.
            var dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
            }
            else
            {
                Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        }) ;
    }

}
