/*
 * MonoBehaviour that publishes itself as the static Instance during Awake, so the most recently
 * awakened HudView wins.
 */
using UnityEngine;

namespace Base.Public
{
	public class HudView : MonoBehaviour
	{
		public enum EffectType
		{
			自动寻路 = 1,
			自动巡逻 = 2
		}

		public static HudView Instance;

		void Awake()
		{
			Init();
		}

		protected void Init()
		{
			Instance = this;
		}

		public enum Type
		{
			Player,
			Monster,
			Boss,
			Npc,
			Pet,
			Partner,
			Teamer
		}
	}
}
