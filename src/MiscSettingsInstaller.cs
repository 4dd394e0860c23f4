/*
 * Binds miscellaneous settings from this Unity asset into the Zenject container: the Bobo
 * settings, album and album UI settings, UI and card audio clips, and an EasterEggs bundle. Each
 * object is bound under its declared type.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;


[CreateAssetMenu(fileName = "MiscSettingsInstaller", menuName = "Installers/MiscSettingsInstaller")]
public class MiscSettingsInstaller : ScriptableObjectInstaller<MiscSettingsInstaller>
{
    public Bobo.Settings StressballSettings;

    public Album.Settings AlbumSettings;

    public AlbumUI.Settings AlbumUISettings;

    public UIAudio.Settings UIAudioSettings;

	public Card.Settings.Audio CardAudioSettings;

	public EasterEggs EasterEggsSettings;

    public override void InstallBindings()
    {
		

		Container.BindInstance<Bobo.Settings>(StressballSettings);

		Container.BindInstance<Album.Settings>(AlbumSettings);

		Container.BindInstance<AlbumUI.Settings>(AlbumUISettings);
		
		Container.BindInstance<UIAudio.Settings>(UIAudioSettings);

		Container.BindInstance<Card.Settings.Audio>(CardAudioSettings);
		
		// EasterEggs is bound as one object, so consumers inject the whole bundle and read the
		// pen, plant or coffee settings from it.
		Container.BindInstance<EasterEggs>(EasterEggsSettings);

    }
	
	[System.Serializable]
	public class EasterEggs
	{
		public Pen.Settings PenSettings;

		public Plant.Settings PlantSettings;

		public Coffee.Settings CoffeeSettings;
	}

	/// <summary>
	/// Serves only as a container for its nested Settings, which holds a list of Bloom clips and
	/// one Click clip. Its nested Coffee class is a separate type from the Coffee whose Settings
	/// EasterEggs uses.
	/// </summary>
	public class UIAudio
	{
		[System.Serializable]
		public class Settings
		{

			public Coffee CoffeeAudioClips;
			
			public Buttons ButtonsClips;


			[System.Serializable]
			public class Coffee
			{
				public List<AudioClip> Bloom;

			}
			[System.Serializable]
			public class Buttons
			{
				public AudioClip Click;
			}
		}
	}
}
