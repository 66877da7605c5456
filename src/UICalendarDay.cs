/*
 * Holds the references for one calendar row: its labels and its today marker.
 */
using UnityEngine;
using pririto;

public class UICalendarDay : MonoBehaviour
{
    public UILabel dayLabel = null;
    public UILabel detailLabel = null;
    public GameObject marker = null;
}
