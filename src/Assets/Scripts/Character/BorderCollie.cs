/*
 * Declares dog component classes on BaseDogScript. Within this file only BorderCollie defines
 * Update, which runs EachUpdate every frame, and BorderCollieBody inherits it by subclassing.
 */
using UnityEngine;

public class BorderCollie : BaseDogScript  {// 兼容 旧的狗，繁殖的代码和名字。

    void Update() {
		EachUpdate();
	}
}

public class BorderCollieBody : BorderCollie {
}

public class BorderCollieFrisbee : BaseDogScript  {
}

public class BorderCollieFubu : BaseDogScript  {
}

public class BorderCollieAss : BaseDogScript  {
}

public class BorderCollieHand : BaseDogScript  {
}

public class BorderCollieHead : BaseDogScript  {
}

public class BorderCollieLeg : BaseDogScript  {
}

public class BorderCollieTail : BaseDogScript  {
}
