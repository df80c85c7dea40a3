// Stand-in for the native install-check plug-in: no other app is installed on this machine, so it always answers false.
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour
{
    public bool isInstalled(string packageName)
    {
        return false;
    }
}
