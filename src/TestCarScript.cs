/*
 * Turns held-button events into steering and throttle values on each physics step, then copies
 * them into h and v.
 */
using UnityEngine;

public class TestCarScript : MonoBehaviour {
		
		/// <summary>
		/// Set on every FixedUpdate, so values typed in the inspector are overwritten.
		/// </summary>
		public float CarThrottle;
		public float Steering;
		
		[HideInInspector] public float h;
		[HideInInspector] public float v;
		
		private bool LeftPressed;
		private bool RightPressed;
		
		private bool GasPress;
		private bool BrakePress;
		
		void Awake () {
		
		}
		
		void Start()
		{
				
				
		}

		
		public void GoLeftPressed () {
				LeftPressed = true;
		}
		
		public void GoLeftReleased () {
				LeftPressed = false;
		}

		public void GoRightPressed () {
				RightPressed = true;
		}
		
		public void GoRightReleased () {
				RightPressed = false;
		}

		public void GasPressed () {
				GasPress = true;
		}
		
		public void GasReleased () {
				GasPress = false;
		}

		public void BrakePressed () {
				BrakePress = true;
		}
		
		public void BrakeReleased () {
				BrakePress = false;
		}

		
		void FixedUpdate()
		{
				
				if(LeftPressed==true){
						Steering = -1.0f;
				}
				
				// Checked after left, so holding both gives 1.0 and right wins.
				if(RightPressed==true){
						Steering = 1.0f;
				}
				
				// Steering returns to 0 only when neither side is held.
				if(LeftPressed==false&&RightPressed==false){
						Steering = 0.0f;
				}
				
				if(GasPress==true){
						CarThrottle = 1.0f;
				}
				
				// Checked after gas, so holding both gives -1.0.
				if(BrakePress==true){
						CarThrottle = -1.0f;
				}
				
				if(GasPress==false&&BrakePress==false){
						CarThrottle = 0.0f;
				}
				
				v = CarThrottle;
				h = Steering;
				
		}
}
