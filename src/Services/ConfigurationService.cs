using UnityEngine;

namespace Calvolor.Services
{
	public class ConfigurationService
	{
		/// <summary>The level saved in PlayerPrefs, else the current quality level.</summary>
		public int GraphicLevel
		{
			get { return PlayerPrefs.GetInt("GraphicLevel", QualitySettings.GetQualityLevel()); }
		}
	}
}
