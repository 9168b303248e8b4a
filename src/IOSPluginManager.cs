/*
 * An empty component with no behaviour.
 */
using UnityEngine;

public class IOSPluginManager : MonoBehaviour
{
}
