/*
 * Converts between the running screen size and fixed layout sizes. CalculatePosition multiplies x
 * and y by the ratios 960/width and 640/height, and CalculateScale divides by them. The
 * ScreenXY2Window family leaves values unchanged above 320 pixels of screen height, and below that
 * rescales them to a 320-pixel-high window.
 */
using UnityEngine;

public class AdaptiveTools : MonoBehaviour {
	public static Vector3 CalculatePosition (Vector3 v)
	{
		// On a 1920×1280 screen both ratios are 0.5, so (100,100,z) becomes (50,50,z) here and
		// (200,200,z) in CalculateScale.
		float x = 960.0f / Screen.width;
		float y = 640.0f / Screen.height;
		return new Vector3 (v.x * x, v.y * y, v.z);
	}

	public static Vector3 CalculateScale (Vector3 v)
	{
		float x = 960.0f / Screen.width;
		float y = 640.0f / Screen.height;
		return new Vector3 (v.x / x, v.y / y, v.z);
	}
		
		//自适应屏幕分辨率
		public static Vector2 ScreenXY2Window(){
			float _x,_y;
			if(Screen.height>320){
				_x=Screen.width ;
				_y=Screen.height;
			}else{
				// This is integer arithmetic: width*320 is divided by height before the float
				// conversion, so a 500×300 screen gives 533, not 533.33.
				_x=Screen.width*320/Screen.height;
				_y=320;
			}
			
			return new Vector2(_x,_y);
		}
		
		
		public static Vector2 ScreenXY2Window(Vector2 xy){
			if(Screen.height>320){
				return new Vector2(xy.x,xy.y);
			}else{
				float _x=xy.x  *320/Screen.height  ;
				float _y=xy.y *	320/Screen.height 	;
				return new Vector2 (_x,_y);
			}
		}
	
		public static Vector2 ScreenXY2Window(Vector3 xyz){
			if(Screen.height>320){
				return new Vector2(xyz.x,xyz.y);
			}else{
				float _x=xyz.x*320/Screen.height;
				float _y=xyz.y*320/Screen.height;
				return new Vector2 (_x,_y);
			}
	}
		
		public static Vector3 ScreenXYZ2Window(Vector3 xyz){
			if(Screen.height>320){
				return new Vector3(xyz.x,xyz.y,xyz.z);
			}else{
				float _x=xyz.x*320/Screen.height;
				float _y=xyz.y*320/Screen.height;
				float _z=xyz.z;
				return new Vector3 (_x,_y,_z);
			}
	}
		//计算摄像头坐标,z为从摄像头出发的距离
		public static Vector3 WindowXYZ2Canvas(Vector3 xyz,Vector2 wh){
			float _x=0,_y=0;
			float _z=xyz.z;
			if(Screen.height<=320){
				_y=xyz.y/320*wh.y;
				_x=xyz.x/320*Screen.height/Screen.width*wh.x;
				
			}else{
			   _y=xyz.y/Screen.height*wh.y;
				_x=xyz.x/Screen.width*wh.x;
			}
			return new Vector3(_x,_y,_z);
		}
	
	
}
