/*
 * Connects to the ip field's address on port 8080 when started.
 */
using UnityEngine;

public class SocketClientManager : MonoBehaviour
{
	private string ip = "127.0.0.1";
	
	void Start ()
	{
		Network.Connect(ip, 8080);
	}
	
	void Update ()
	{
	
	}
}
