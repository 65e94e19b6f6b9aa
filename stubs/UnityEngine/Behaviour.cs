// Stand-in for Unity's Behaviour (UnityEngine.dll): a component that can be enabled and disabled (OnEnable/OnDisable).
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				World.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && (object)_gameObject != null && _gameObject.activeInHierarchy; } }
	}
}
