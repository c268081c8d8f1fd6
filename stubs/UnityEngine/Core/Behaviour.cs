// Stand-in for the engine's Behaviour: a component that can be switched on and off; switching calls OnEnable and OnDisable.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		// Awake has run; OnEnable has run and OnDisable not since; Start has run.
		[System.NonSerialized] internal bool awoken, isOn, started;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
					return;
				Engine.ChangeEnabled(this, value);
			}
		}
	}
}
