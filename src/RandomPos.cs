/*
 * On each enable, moves this object, and the linked PositionItem if there is one, to one of a few
 * fixed x lanes chosen at random.
 */
using UnityEngine;


public class RandomPos : MonoBehaviour
{
    public PositionItem posItem;
    void OnEnable()
    {
        // Integer Range excludes 18, so values run from −5 to 17.
        int coordinateX = UnityEngine.Random.Range(-5, 18);
        transform.localPosition = new Vector3(Coordinate(coordinateX), transform.localPosition.y, transform.localPosition.z);
        if( posItem != null ){
            posItem.Position = Coordinate(coordinateX);
        }
        
    }

    /// <summary>
    ///  Vehicle width = 2 and two left-sides... only height of Vehicle > 2
    /// </summary>
    int Coordinate(int coordinateX)
    {
        int position = 0;
        if (-5 <= coordinateX && coordinateX <= 0)
        {
            position = -5;
        }
        else if (0 < coordinateX && coordinateX <= 5)
        {
            position = 1;
        }
        else if (5 < coordinateX && coordinateX <= 10)
        {
            position = 7;
        }
        else if (10 < coordinateX && coordinateX <= 15)
        {
            position = 15;
        }
        // 16 and 17 match no branch and give 0; for example, 8 falls in 6 to 10 and gives 7.
        return position;
    }
}
