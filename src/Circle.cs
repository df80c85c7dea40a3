/*
 * Moves its object every frame by Speed times the frame time in x and y, keeping z.
 */
using UnityEngine;

public class Circle : MonoBehaviour {

    public Vector3 Speed;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called 
	void Update ()
    {
        // Speed.z is ignored; at Speed.x 2 and 60 frames per second, each frame moves about 0.033
        // units right.
        Vector3 pos = new Vector3(Speed.x * Time.deltaTime, Speed.y * Time.deltaTime, 0);
        this.MovePosition(pos);
    }

    public void SetPosition(Vector3 pos)
    {
        this.transform.position = pos;
    }

    public void MovePosition( Vector3 offset)
    {
        var position = this.transform.position;
        this.transform.position = new Vector3(position.x + offset.x, position.y + offset.y, position.z);
    }

}
