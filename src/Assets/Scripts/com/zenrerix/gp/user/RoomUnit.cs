/*
 * A singleton, built on first access, that maps string ids to the scale and position used for a
 * house top; Init fills in three fixed entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomUnit {

	public const int unit_size = 10;
	public Dictionary<string, HouseTopAttr> houseTopAttrs;


	private static RoomUnit _i;
	public static RoomUnit i{
		get {
			if (_i == null) {
				_i = new RoomUnit();
				_i.Init();
			}
			return _i;
		}
	}

	void Init() {
		houseTopAttrs = new Dictionary<string, HouseTopAttr>();
		HouseTopAttr att1 = new HouseTopAttr();
		att1.scale = new Vector3(1f, 1f, 1f);
		att1.pos = new Vector3(0, 6f, -5);

		// Add throws on a duplicate key, so every id here must be distinct; the getter runs Init
		// only once, when it creates the instance.
		houseTopAttrs.Add("70200100", att1 );
		HouseTopAttr att2 = new HouseTopAttr();
		att2.scale = new Vector3(1.1f, 1.2f, 1f);
		att2.pos = new Vector3(0, 7, -5);
		houseTopAttrs.Add("70200200", att2);
		HouseTopAttr att3 = new HouseTopAttr();
		att3.scale = new Vector3(1.2f, 1.2f, 1f);
		att3.pos = new Vector3(0, 8, -5);
		houseTopAttrs.Add("70200300", att3);
	}
}

public class HouseTopAttr{
	public Vector3 scale;
	public Vector3 pos;

}
