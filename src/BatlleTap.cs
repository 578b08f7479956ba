/*
 * Holds inspector-assigned references for battle tapping: tap and drag transforms, four edge
 * bounds, a layer mask and unit and battle controllers.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatlleTap : MonoBehaviour
{
    public Transform shortTapObj;
    public Transform dragObj1;
    public Transform dragObj2;
    public float maxLeftXPos;
    public float maxTopYPos;
    public float maxRightXPos;
    public float maxButtomYPos;
    public GameObject statsuPlate;
    public UnitGenerate unitGenerate;
    public LayerMask mask;
    public BattleControoler battleControoler;
}
