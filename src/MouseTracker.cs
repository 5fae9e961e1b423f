/*
 * Turns mouse input into one-shot gestures: TrackMouse, called every frame, checks a press 0.06 s
 * after it begins and classifies it as a tap or a right, left, up or down swipe, and the Is
 * queries report that result for that one call only.
 */
using UnityEngine;

public class MouseTracker : MonoBehaviour {
	Vector2 _startMousePos;
	Vector2 _lastMousePos;

	bool _isDown;

	int _dir;

	float _eventTime;

	public MouseTracker() {
		_eventTime = 0;
		_dir = 0;
		_isDown = false;
	}

	public void TrackMouse()
	{
		if (Input.GetMouseButtonDown (0)) {
			_eventTime = Time.time;
			_startMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}

		_lastMousePos = Input.mousePosition;
		
		
		if (_eventTime != 0 && (Time.time - _eventTime) > 0.06f) {
			_eventTime = 0;
			if (Vector2.Distance(_startMousePos, _lastMousePos) < 70) {
				_isDown = true;
				_dir = 0;
				return;
			}
			
			_isDown = false;

			float dx = _lastMousePos.x - _startMousePos.x;
			float dy = _lastMousePos.y - _startMousePos.y;

			// The slope picks the axis: dx=100, dy=30 gives k=0.3, a right swipe (_dir 1); dx=-20,
			// dy=-90 gives k=4.5, vertical, and down (_dir 4) since y fell.
			float k = dy / dx;

			if(k > -0.5 && k < 0.5){
				if(_startMousePos.x < _lastMousePos.x){
					_dir = 1;
				} else {
					_dir = 2;
				}
			} else {
				if(_startMousePos.y < _lastMousePos.y){
					_dir = 3;
				} else {
					_dir = 4;
				}
			}
		} else {
			_dir = 0;
			_isDown = false;
		}
	}

	public bool IsDirRight(){
		if(_dir == 1){
			return true;
		} else {
			return false;
		}
	}

	public bool IsDirLeft(){
		if (_dir == 2) {
			return true;
		} else {
			return false;
		}
	}

	public bool IsDirUp(){
		if (_dir == 3) {
			return true;
		} else {
			return false;
		}
	}

	public bool IsDirDown(){
		if (_dir == 4) {
			return true;
		} else {
			return false;
		}
	}

	public bool IsJustPush(){
		return _isDown;
	}
}
