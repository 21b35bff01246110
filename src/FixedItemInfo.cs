/*
 * Keeps a transform together with the position, scale and bone path it should be attached at, all
 * set once by the constructor.
 */
using UnityEngine;

// 物件固定資訊
class FixedItemInfo
{
    public FixedItemInfo(Transform _tr, Vector3 _pos, float _scale, string _tagetBone)
    {
        TR = _tr;
        FixedPos = _pos;
        ItemScale = _scale;
        TagetBone = _tagetBone;
    }

	public Transform TR;			// Transform
	public Vector3 FixedPos;		// 固定位置
	public string TagetBone;		// 要的依附骨頭路徑
	public float ItemScale;			// 物件縮放
}
