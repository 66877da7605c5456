/*
 * An empty MonoBehaviour that imports Prime31 but declares no members.
 */
using UnityEngine;
using Prime31;


public class StoreKitEventListener : MonoBehaviour
{}
