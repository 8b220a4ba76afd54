// Stand-in for the Camera Filter Pack image effects: only whether each filter is enabled is used.
using UnityEngine;

public class CameraFilterPack_Blur_Bloom : MonoBehaviour { }

public class CameraFilterPack_TV_80 : MonoBehaviour { }

public class CameraFilterPack_TV_Old_Movie : MonoBehaviour { }
