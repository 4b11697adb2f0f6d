/*
 * Shows available, total and load memory from SystemMemoryInfo, refreshing at most every half
 * second with fractions dropped by the int cast.
 */
using UnityEngine;

public class MemoryInfoUI : MonoBehaviour 
{
	public TextMesh leftLable;
	public TextMesh totalLable;
	public TextMesh percentLable;
	private float lastUpdateTime;
	
	private string leftStr = "剩余内存: {0}MB";
	private string totalStr = "总 内 存: {0}MB";
	private string perStr = "内存占用: {0}%";
	
	void Start () 
	{
	
	}
	
	
	void Update ()
	{
		// lastUpdateTime starts at 0, so the first refresh waits until Time.time passes 0.5.
		if(Time.time - lastUpdateTime > 0.5f)
		{
			lastUpdateTime = Time.time;
			MEMORY_INFO_MB MemoryStatus_MB = SystemMemoryInfo.i.GetMemoryInfo();
			
			
			leftLable.text = string.Format(leftStr,(int)(MemoryStatus_MB.dwAvailPhys));
			totalLable.text = string.Format(totalStr,(int)(MemoryStatus_MB.dwTotalPhys));
			percentLable.text = string.Format(perStr,(int)(MemoryStatus_MB.dwMemoryLoad));
			
		}
	}
}
