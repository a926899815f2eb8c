using UnityEngine;

/// <summary>
/// A drive-through customer; GrillManager keeps the current one.
/// </summary>
public class DriveTroughCustomers : MonoBehaviour
{
}
