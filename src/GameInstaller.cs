/*
 * Zenject installer for the game scene. Its settings and the filter settings are injected before
 * InstallBindings runs. The bindings go in three steps: factories, single-instance services, then
 * signals. Cards come from a new instance of the configured card prefab, named Card, and pages
 * come from a plain factory. Collection and SoundManager are also bound through their interfaces,
 * so any interface they implement resolves to the same single instance. Each SoundManager signal
 * is sent to one of its methods.
 */
using UnityEngine;
using Zenject;

public class GameInstaller : MonoInstaller<GameInstaller>
{
    private Settings _settings;
    private FilterManager.Settings filterManagerSettings;

    [Inject]
    public void Construct(Settings settings, FilterManager.Settings filterManagerSettings)
    {
        _settings = settings;
        this.filterManagerSettings = filterManagerSettings;
    }

    public override void InstallBindings()
    {
        InstallFactories();
        InstallObjects();
        InstallSignals();
    }

    private void InstallFactories()
    {
        Container.BindFactory<Card, Card.Factory>()
            .FromComponentInNewPrefab(_settings.CardPrefab)
            .WithGameObjectName("Card");

        Container.BindFactory<Page, Page.Factory>();
    }

    private void InstallObjects()
    {
        Container.Bind<CardSpawner>().AsSingle();
        Container.Bind<PageSpawner>().AsSingle();
        Container.Bind<SaveUtillity>().AsSingle();
        // Bound only as its own type; its Initialize carries [Inject], so it runs on injection and
        // not through the interface.
        Container.Bind<FilterManager>().AsSingle();
        Container.Bind<LoginManager>().AsSingle();
        Container.BindInterfacesAndSelfTo<Collection>().AsSingle();

        Container.BindInterfacesAndSelfTo<SoundManager>().AsSingle();


    }

    private void InstallSignals()
    {
        Container.DeclareSignal<SoundManager.ValueChangedSignal>();
        // ValueChanged and MuteClicked signals carry SoundManager.Parameters; the reset signal
        // carries no data.
        Container.BindSignal<SoundManager.Parameters, SoundManager.ValueChangedSignal>().To<SoundManager>(x => x.ValueChanged).AsSingle();

        Container.DeclareSignal<SoundManager.MuteClickedSignal>();
        Container.BindSignal<SoundManager.Parameters, SoundManager.MuteClickedSignal>().To<SoundManager>(x => x.MuteClicked).AsSingle();

        Container.DeclareSignal<SoundManager.ResetClickedSignal>();
        Container.BindSignal<SoundManager.ResetClickedSignal>().To<SoundManager>(x => x.ResetSound).AsSingle();
    }

    [System.Serializable]
    public class Settings
    {
        public int CardsPerPage;
        public GameObject CardPrefab;
        public GameObject CollectionPrefab;

        /// <summary>
        /// Fills all three fields at once, for setting up the values in code instead of through
        /// serialization.
        /// </summary>
        public Settings(int cardsPerPage, GameObject cardPrefab, GameObject collectionPrefab)
        {
            CardsPerPage = cardsPerPage;
            CardPrefab = cardPrefab;
            CollectionPrefab = collectionPrefab;
        }
    }
}
