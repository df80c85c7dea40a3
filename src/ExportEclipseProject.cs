/*
 * Declares a Unity component class with no members and no behaviour.
 */
using UnityEngine;

public class ExportEclipseProject : MonoBehaviour {
}
