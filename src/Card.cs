/*
 * Represents one collectible card in the album. The Zenject factory creates it and Construct
 * injects shared services. Awake finds the Animator and UI parts, and CardSpawner then calls
 * Initialize to choose mesh or canvas rendering, fill the content and apply the saved collected
 * state. Setting Collected writes the card's save entry, asks Collection to save, and greys or
 * overlays the card. Clicks fire CardClickedSignal; MoveToFront and MoveToAlbum reparent the card,
 * lerp its position and scale in coroutines, and leave rotation to Animator triggers. Initialize
 * and SetParent must run before collecting, flipping or hovering, because those read
 * cardSpawnerSettings, _saveData and _albumParent.
 */
using System.Collections;
using UnityEngine;
using Zenject;
using System;
using System.Collections.Generic;
using System.Linq;

public class Card : MonoBehaviour
{
    public int IndexInPage;
    public Page ParentPage;

    /// <summary>
    /// Copied from cardData.cardNumber in Initialize; Collection.ReturnCardByCollectorsNumber looks
    /// cards up by this value.
    /// </summary>
    public int CollectorsNumber;

    public int Questions;
    public int Seconds;

    /// <summary>
    /// Initialize fills this from cardData.unitTxt only when it is still empty. The value "Special"
    /// changes filtering in Collection.CreateCollection and in LerpPosition.
    /// </summary>
    public string Category;

    /// <summary>
    /// Per-card authoring data. Initialize keeps cardData by reference, and it uses the two
    /// materials only when the spawner's singleTexture is on.
    /// </summary>
    [Serializable]
    public class Settings
    {
        public Material FrontMaterial;
        public Material BackMaterial;
        public CardData cardData = new CardData();

        /// <summary>
        /// Flip, ToFront and ToAlbum are played through the injected "sfx" source.
        /// </summary>
        [Serializable]
        public class Audio
        {
            public AudioClip ToFront;
            public AudioClip ToAlbum;
            public AudioClip Flip;
            public AudioClip Collected;
            public AudioClip NotCollected;
        }
    }

    /// <summary>
    /// One card's persisted entry. Card writes Collected into the instance passed to Initialize and
    /// then asks Collection to save its whole save data.
    /// </summary>
    [Serializable]
    public class SaveData
    {
        public int CardNumber;
        public string Name;
        public bool Collected;

        public SaveData(int cardNumber, string name, bool collected)
        {
            CardNumber = cardNumber;
            Name = name;
            Collected = collected;
        }

    }

    /// <summary>
    /// Zenject placeholder factory; Create instantiates the card and runs its [Inject] method.
    /// </summary>
    public class Factory : Factory<Card>
    {
    }

    public CardData cardData;
    public CardUIFront cardUIFront;
    public CardUIBack cardUIBack;
    private float startingZ;                                    // in euler angles
    private FilterManager _filterManager;

    public MeshRenderer _frontMeshRenderer;
    public MeshRenderer _backMeshRenderer;

    private bool _collected;

    [HideInInspector]
    public SaveData _saveData;
    private Collection _collection;

    private SceneStateManager.CardClickedSignal _cardClicked;
    private SceneStateManager.CardAtFrontSignal _cardAtFront;

    private SceneStateManager _sceneStateManager;
    private Transform _frontParent;
    private Transform _albumParent;

    private Animator _animator;

    private AudioSource _audioSource;
    private Settings.Audio _audioClips;

    private CardSpawner.Settings cardSpawnerSettings;

    private ScenarioManager scenarioManager;

    /// <summary>
    /// The setter does more than assign: every set, even with an unchanged value, rewrites the save
    /// file and refreshes the visuals.
    /// </summary>
    public bool Collected
    {
        get => _collected;
        set => CardCollected(value);
    }

    /// <summary>
    /// The ids "frontTransform" and "sfx" select specific bindings. The album parent is not
    /// injected here; SetParent provides it.
    /// </summary>
    [Inject]
    public void Construct(Collection collection, [Inject(Id = "frontTransform")] Transform frontParent, SceneStateManager sceneStateManager,
        SceneStateManager.CardAtFrontSignal cardAtFront, SceneStateManager.CardClickedSignal cardClicked,
        [Inject(Id = "sfx")] AudioSource audioSource, Settings.Audio audioClips, FilterManager filterManager, ScenarioManager scenarioManager)
    {
        _collection = collection;

        _sceneStateManager = sceneStateManager;

        _cardClicked = cardClicked;
        _frontParent = frontParent;

        _cardAtFront = cardAtFront;

        _audioSource = audioSource;
        _audioClips = audioClips;

        _filterManager = filterManager;

        this.scenarioManager = scenarioManager;
    }

    /// <summary>
    /// CheckReferences only fills references that are still unassigned, so inspector assignments
    /// take precedence.
    /// </summary>
    private void Awake()
    {
        CheckReferences();
        startingZ = transform.localEulerAngles.z;
    }

    public void StartCollectAnimation(bool collect)
    {
        _animator.SetTrigger(collect ? "Collected" : "NotCollected");
    }

    /// <summary>
    /// cardSpawnerSettings is stored first because the Collected setter and the face checks read
    /// it. With singleTexture on, the meshes get materials and the canvases are hidden; otherwise
    /// the canvases show and the UI is filled from cardData. Collected is applied last, so the grey
    /// or overlay state goes on top of the content, and this also triggers a save.
    /// </summary>
    public void Initialize(Settings settings, SaveData saveData, CardSpawner.Settings cardSpawnerSettings)
    {
        this.cardSpawnerSettings = cardSpawnerSettings;

        cardData = settings.cardData;

        ActivateCardUICanvas(!cardSpawnerSettings.singleTexture);
        ActivateMeshes(cardSpawnerSettings.singleTexture);

        if (cardSpawnerSettings.singleTexture)
            UpdateMeshes(settings);
        else
            UpdateCardData(settings.cardData);

        // In canvas mode UpdateCardData has already lowered taskCount on this same CardData
        // object, so Questions and Seconds receive the reduced count.
        CollectorsNumber = settings.cardData.cardNumber;
        Questions = settings.cardData.taskCount;
        Seconds = settings.cardData.taskCount;
        Category = string.IsNullOrEmpty(Category) ? settings.cardData.unitTxt : Category;

        _saveData = saveData;
        Collected = saveData.Collected;
    }

    private void ActivateCardUICanvas(bool enable)
    {
        cardUIFront.ActivateCanvas(enable);
        cardUIBack.ActivateCanvas(enable);
    }

    private void ActivateMeshes(bool enable)
    {
        _frontMeshRenderer.enabled = _backMeshRenderer.enabled = enable;
    }

    /// <summary>
    /// Task count is the scenario's total minus the challenge tasks; for example, 5 tasks with 2
    /// challenges gives 3, and a null or empty list subtracts nothing. The count is written before
    /// UpdateContent because the front face prints it, and UpdateChallengeText appends to the text
    /// that UpdateContent has just set.
    /// </summary>
    private void UpdateCardData(CardData cardData)
    {
        var valittuTasks = scenarioManager.ReturnTaskListChallenge(cardData.cardNumber.ToString());
        cardData.taskCount = scenarioManager.TaskCount(cardData.cardNumber.ToString()) - (valittuTasks != null && valittuTasks.Any() ? valittuTasks.Count : 0);

        cardUIFront.UpdateContent(cardData);
        cardUIFront.UpdateChallengeText(cardData, valittuTasks);

        cardUIBack.UpdateContent(cardData);

        cardData.UpdateCategoryTextValues();
    }

    private void UpdateMeshes(Settings settings)
    {
        if (_frontMeshRenderer != null)
            _frontMeshRenderer.material = settings.FrontMaterial;

        if (_backMeshRenderer != null)
            _backMeshRenderer.material = settings.BackMaterial;
    }

    private void CardCollected(bool value)
    {
        _collected = value;
        _saveData.Collected = value;
        _collection.SaveCollection();

        if (cardSpawnerSettings.singleTexture)
            CardCollectedMesh(value);
        else
            CardCollectedUI(value);
    }

    /// <summary>
    /// Reading .material gives each renderer its own material instance, so the _Grayscale value (0
    /// when collected, 1 when not) does not change other cards that share the asset.
    /// </summary>
    private void CardCollectedMesh(bool enable)
    {
        _frontMeshRenderer.material.SetFloat("_Grayscale", enable ? 0 : 1);
        _backMeshRenderer.material.SetFloat("_Grayscale", enable ? 0 : 1);
    }

    private void CardCollectedUI(bool enable)
    {
        cardUIFront.ShowCollected(enable);
        cardUIBack.ShowCollected(enable);
    }

    /// <summary>
    /// Unity returns localEulerAngles.z in [0, 360). With the default front rotation of 180, |z -
    /// 180| &lt; 180 holds for every z except 0. Every case that fails the first test returns
    /// false.
    /// </summary>
    public bool IsAtFrontFace
    {
        get
        {
            if (Math.Abs(transform.localEulerAngles.z - cardSpawnerSettings.Z_ROTATION_OF_FRONT_FACE) < 180)
            {
                return true;
            }
            else if (Math.Abs(transform.localEulerAngles.z - cardSpawnerSettings.Z_ROTATION_OF_BACK_FACE) < 180)
            {
                return false;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Does nothing, not even play a sound, when the card already counts as showing its back.
    /// </summary>
    public void FlipToBack()
    {
        if (IsAtFrontFace)
        {
            _audioSource.PlayOneShot(_audioClips.Flip);
            _animator.SetTrigger("FlipToBack");
        }
    }

    public void FlipToFront()
    {
        if (!IsAtFrontFace)
        {
            _audioSource.PlayOneShot(_audioClips.Flip);
            _animator.SetTrigger("FlipToFront");
        }
    }

    /// <summary>
    /// Assumes the caller has already added this card to page.Cards; for example, the third card
    /// added gets IndexInPage 2.
    /// </summary>
    public void AssignTo(Page page)
    {
        ParentPage = page;
        IndexInPage = ParentPage.Cards.Count - 1;
    }

    /// <summary>
    /// Remembers the parent as the album slot for MoveToAlbum, hover and click handling, then
    /// resets the local transform to the front-face rotation at unit scale.
    /// </summary>
    public void SetParent(Transform parent)
    {
        _albumParent = parent;
        transform.parent = _albumParent;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = new Vector3(0, 0, cardSpawnerSettings.Z_ROTATION_OF_FRONT_FACE);
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Unity calls this when the card's collider is clicked. It shows the album slot's first child
    /// again, which hover had hidden; SetParent must have run first.
    /// </summary>
    private void OnMouseDown()
    {
        _cardClicked.Fire(this);
        _albumParent.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Only in the Collection scene state: hides the slot's first child and enlarges the card;
    /// OnMouseExit reverses both.
    /// </summary>
    private void OnMouseEnter()
    {
        if (_sceneStateManager.CurrentState == SceneStates.Collection)
        {
            _albumParent.GetChild(0).gameObject.SetActive(false);
            transform.localScale = cardSpawnerSettings.HoverScale;
        }
    }

    private void OnMouseExit()
    {
        if (_sceneStateManager.CurrentState == SceneStates.Collection)
        {
            _albumParent.GetChild(0).gameObject.SetActive(true);
            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Setting transform.parent keeps the world pose, so the old position becomes a local offset
    /// that LerpPosition eases to zero. The Animator handles rotation, and scale eases back to one
    /// in parallel.
    /// </summary>
    public void MoveToFront()
    {
        _audioSource.PlayOneShot(_audioClips.ToFront);
        transform.parent = _frontParent;

        StartCoroutine(LerpPosition());
        _animator.SetTrigger("RotateToFront");
        StartCoroutine(LerpScale());
    }

    public void MoveToAlbum()
    {
        _audioSource.PlayOneShot(_audioClips.ToAlbum);
        transform.parent = _albumParent;

        StartCoroutine(LerpPosition());
        _animator.SetTrigger("RotateToAlbum");
        StartCoroutine(LerpScale());
    }

    /// <summary>
    /// The setter saves first; the filters are then refreshed and the click signal is fired.
    /// </summary>
    public void Collect()
    {
        Collected = true;

        _filterManager.UpdateFilters();
        _cardClicked.Fire(this);
    }

    /// <summary>
    /// Each frame the card moves speed × deltaTime of the remaining distance; at speed 4 and 60 fps
    /// that is about 6.7%. Once within 0.1 of the target at the front, it fires the hover trigger
    /// and CardAtFrontSignal exactly once. Going back to the album under the NotCollected filter
    /// with a non-Special card, it refreshes the filters on every frame inside that range. Below
    /// 0.001 the loop ends and the position snaps to zero.
    /// </summary>
    public IEnumerator LerpPosition()
    {
        var signalFired = false;

        while (Vector3.Distance(transform.localPosition, Vector3.zero) > 0.001f)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, cardSpawnerSettings.cardZoomInSpeed * Time.deltaTime);

            if (Vector3.Distance(transform.localPosition, Vector3.zero) <= 0.1f)
            {
                if (!signalFired && transform.parent == _frontParent)
                {
                    _animator.SetTrigger("StartHoverFront");
                    _cardAtFront.Fire();
                    signalFired = true;
                }

                if (transform.parent != _frontParent && _filterManager.activeFilterType == FilterType.NotCollected && Category.Trim() != "Special")
                {
                    _filterManager.UpdateFilters();
                }
            }

            yield return null;
        }

        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Uses the same easing with cardScaleSpeed. It runs independently of LerpPosition, so the two
    /// coroutines can finish on different frames.
    /// </summary>
    public IEnumerator LerpScale()
    {
        while (Vector3.Distance(transform.localScale, Vector3.one) > 0.001f)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, cardSpawnerSettings.cardScaleSpeed * Time.deltaTime);
            yield return null;
        }

        transform.localScale = Vector3.one;
    }

    private void CheckReferences()
    {
        if (_animator == null)
            _animator = GetComponentInChildren<Animator>();

        if (cardUIFront == null)
            cardUIFront = GetComponentInChildren<CardUIFront>();

        if (cardUIBack == null)
            cardUIBack = GetComponentInChildren<CardUIBack>();
    }
}
