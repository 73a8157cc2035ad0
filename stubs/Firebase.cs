// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics): the dependency check completes
// Available, and analytics events are printed instead of sent.
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available
    }

    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            Debug.Log("firebase: dependencies " + DependencyStatus.Available);
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Debug.Log("analytics: " + name + ", " + parameterName + " = " + parameterValue);
        }
    }
}
