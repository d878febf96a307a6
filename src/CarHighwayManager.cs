/*
 * Spawns one moving car per configured cube when a highway block is enabled and destroys the cars
 * when it is disabled. Each copy is parented to the slot in pos with the same index, so pos needs
 * at least as many entries as cube. The slot's side of the block sets the car's direction.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class InformationCube
{

    public Transform cubeTransform;
}

public class CarHighwayManager : MonoBehaviour
{
    [SerializeField]
    private InformationCube[] cube;
    [SerializeField]
    private Transform[] pos;
    List<GameObject> carObj = new List<GameObject>();

    void OnEnable()
    {
        int numberCube = 0;
        foreach (InformationCube cu in cube)
        {
            GameObject obj = Instantiate(cu.cubeTransform.gameObject);
            // A slot left of centre sends the car right; any other slot sends it left.
            bool isMoveRight = pos[numberCube].localPosition.x < 0;
            obj.transform.parent = pos[numberCube];
            obj.transform.localPosition = Vector3.zero;

            obj.GetComponent<CarMoveOnHighway>().IsMoveRight = isMoveRight;
            carObj.Add(obj);
            numberCube++;
        }
        GameManager.instance.register(this);

    }

    void OnDisable()
    {
        foreach (GameObject go in carObj)
        {
            if (go != null)
            {
                Destroy(go);
            }
        }

        carObj.Clear();
        GameManager.instance.unregister(this);
    }
}
