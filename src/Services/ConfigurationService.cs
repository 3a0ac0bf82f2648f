/*
 * Gives the saved graphic level, else the current quality level.
 */
using UnityEngine;

namespace Calvolor.Services
{
	public class ConfigurationService
	{
		public int GraphicLevel
		{
			get { return PlayerPrefs.GetInt("GraphicLevel", QualitySettings.GetQualityLevel()); }
		}
	}
}
