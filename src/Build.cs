/*
 * Empty component carried by objects placed on the map.
 */
using UnityEngine;

public class Build : MonoBehaviour
{
}
