/*
 * Keeps a 3 by 3 grid of 120-unit water tiles under the main camera. Each Update rounds the camera
 * position to a cell index. For each cell crossed, it moves the row or column left behind 360
 * units to the far side and rotates the array slots so that slot row*3+col stays in grid order,
 * with row 0 at the highest z and column 0 at the lowest x. Start and ChangeWater choose which
 * nine serialized tiles form the grid, based on road type.
 */
using UnityEngine;

public class WaterBuild : MonoBehaviour {
    /// <summary>
    /// Needs at least nine tiles, and eighteen when ChangeWater runs on a ROAD_HIGH road; their
    /// order must match the slot layout.
    /// </summary>
    public GameObject[] m_GridObjSerilizationArray;
    private GameObject[] m_GridArray;
    public Material m_WaterMat;

    int GRID_SIZE = 120;
    int m_x;
    int m_z;
    public float scrollSpeed = 0.5f;
    static readonly int WaterNumber = 9;

    void Start () 
    {
        m_GridArray = new GameObject[WaterNumber];      
        for (int i = 0; i < WaterNumber; i++)
        {        
            m_GridArray[i] = m_GridObjSerilizationArray[i];
        }     
	}

    public void ChangeWater()
    {
        // ROAD_HIGH takes elements 9 to 17; every other road type takes the first nine. Tiles are
        // only reassigned, not moved.
        if (SceneBuilder.m_pIns.CurRoadType == RoadShapeType.ROAD_WALL)
        {
            for (int i = 0; i < WaterNumber; i++)
            {
                m_GridArray[i] = m_GridObjSerilizationArray[i];
            }
        }
        else if (SceneBuilder.m_pIns.CurRoadType == RoadShapeType.ROAD_HIGH)
        {
            for (int i = 0; i < WaterNumber; i++)
            {
                m_GridArray[i] = m_GridObjSerilizationArray[i + WaterNumber];
            }
        }
        else
        {
            for (int i = 0; i < WaterNumber; i++)
            {
                m_GridArray[i] = m_GridObjSerilizationArray[i];
            }
        }     
    }

    void ProcessWaterMove()
    {
        // The offset comes straight from Time.time rather than accumulating, so it depends only on
        // elapsed time.
        m_WaterMat.mainTextureOffset = new Vector2(Time.time * scrollSpeed, 0);
    }

	// Update is called once per frame
	void Update () 
    {
        Vector3 vCamPos = Camera.main.transform.position;
        int x = (int)vCamPos.x;
        if (x >= 0)
        {
            // Adding or subtracting half a cell before the truncating division rounds to the
            // nearest cell: x = 170 gives 230 / 120 = 1, x = -170 gives -1, and x = 50 gives 0.
            x += GRID_SIZE / 2;
        }
        else
        {
            x -= GRID_SIZE / 2;
        }
        int z = (int)vCamPos.z;
        if (z >= 0)
        {
            z += GRID_SIZE / 2;
        }
        else
        {
            z -= GRID_SIZE / 2;
        }
        x /= GRID_SIZE;
        z /= GRID_SIZE;

        if (z > m_z)
        {
            // One shift per cell crossed, so a jump of several cells in one frame still ends
            // centred on the camera's cell.
            for (int i = 0; i < z - m_z; ++ i)
            {
                Z_Move_Add_One();
            }
        }
        else if(z < m_z)
        {
            for (int i = 0; i < m_z - z; ++ i)
            {
                Z_Move_Sub_One();
            }	
        }

        if (x > m_x)
        {
            for (int i = 0; i < x - m_x; ++ i)
            {
                X_Move_Add_One();
            }
        }
        else if(x < m_x)
        {
            for (int i = 0; i < m_x - x; ++ i)
            {
                X_Move_Sub_One();
            }
        }

        m_x = x;
        m_z = z;
	}


	void SwapGameObject(ref GameObject objA, ref GameObject objB)
	{
        // Swaps only the array references; the tiles themselves stay where they are.
        GameObject temp = objA;
        objA = objB;
        objB = temp;
	}

    void Z_Move_Add_One()
    {
        // GRID_SIZE * WaterNumber / 3 = 360, three cells, which moves the lowest-z row ahead of
        // the highest-z row.
        m_GridArray[6].transform.position += new Vector3(0, 0, GRID_SIZE * WaterNumber / 3);
        m_GridArray[7].transform.position += new Vector3(0, 0, GRID_SIZE * WaterNumber / 3);
        m_GridArray[8].transform.position += new Vector3(0, 0, GRID_SIZE * WaterNumber / 3);
        // These six swaps leave slots 0-2 holding the moved row, 3-5 the old front row and 6-8 the
        // old middle row.
        SwapGameObject(ref m_GridArray[0], ref m_GridArray[6]);
        SwapGameObject(ref m_GridArray[1], ref m_GridArray[7]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[8]);
        SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
    }

    void Z_Move_Sub_One()
    {		
        m_GridArray[0].transform.position -= new Vector3(0, 0, GRID_SIZE * WaterNumber / 3);
        m_GridArray[1].transform.position -= new Vector3(0, 0, GRID_SIZE * WaterNumber / 3);
        m_GridArray[2].transform.position -= new Vector3(0, 0, GRID_SIZE * WaterNumber / 3);
        SwapGameObject(ref m_GridArray[0], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[1], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[5]);
        SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
    }

    void X_Move_Add_One()
    {		
        m_GridArray[0].transform.position += new Vector3(GRID_SIZE * WaterNumber / 3, 0, 0);
        m_GridArray[3].transform.position += new Vector3(GRID_SIZE * WaterNumber / 3, 0, 0);
        m_GridArray[6].transform.position += new Vector3(GRID_SIZE * WaterNumber / 3, 0, 0);
        // Net effect: column 0 takes old column 1, column 1 takes old column 2, and column 2 takes
        // the moved column.
        SwapGameObject(ref m_GridArray[0], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[3], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[6], ref m_GridArray[7]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
    }

    void X_Move_Sub_One()
    {
        // Mirror of X_Move_Add_One: the highest-x column moves 360 back and becomes column 0.
        m_GridArray[2].transform.position -= new Vector3(GRID_SIZE * WaterNumber / 3, 0, 0);
        m_GridArray[5].transform.position -= new Vector3(GRID_SIZE * WaterNumber / 3, 0, 0);
        m_GridArray[8].transform.position -= new Vector3(GRID_SIZE * WaterNumber / 3, 0, 0);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[0]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[6]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
    }
};
