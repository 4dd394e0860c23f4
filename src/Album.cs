/*
 * Drives a four-leaf card album in which the physical page objects are reused in a ring as the
 * reader flips. Each Page pairs an animator and bone transform, injected through Construct, with a
 * pair of side indices and the cards that Collection hands out for them. Init needs the injected
 * objects: it finds each leaf's card slots and fills every page. A flip returns the cards of the
 * leaf leaving view and rotates the list so that leaf moves to the far end with its indices
 * shifted by eight. It then fetches that leaf's new cards and slides two leaves between fixed
 * positions in a coroutine, which re-enables the navigation arrows when it finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class Album : MonoBehaviour {
    /// <summary>
    /// Cards shown on the left and right side of one leaf, in the shape returned by
    /// Collection.GetCardsForPage.
    /// </summary>
    public class PageCards {
        public List<Card> Left;
        public List<Card> Right;

        public PageCards(List<Card> left, List<Card> right) {
            Left = left;
            Right = right;
        }
        
        public PageCards() {
            Left = new List<Card>();
            Right = new List<Card>();
        }

        /// <summary>
        /// Builds a new holder around the same two list objects, swapped, so later changes to
        /// either list show through both holders.
        /// </summary>
        public PageCards Invert() {
            return new PageCards(Right, Left);
        }
    }

    /// <summary>
    /// Next and Previous step by 8 because the four leaves, two sides each, cover eight consecutive
    /// indices; for example (-3,-2) becomes (5,6).
    /// </summary>
    public class PageIndeces {
        public int Left;
        public int Right;

        public PageIndeces(int left, int right) {
            Right = right;
            Left = left;
        }

        public PageIndeces Invert() {
            return new PageIndeces(Right, Left);
        }

        public void Next() {
            Left += 8;
            Right += 8;
        }

        public void Previous() {
            Left -= 8;
            Right -= 8;
        }

        public void Print() {
            Debug.Log("Right: " + Right + " Left: " + Left);
        }
    }

    public class PageCardsTransforms {
        public List<Transform> Left;
        public List<Transform> Right;

        public PageCardsTransforms(List<Transform> left, List<Transform> right) {
            Left = left;
            Right = right;
        }

        public PageCardsTransforms() {
            Left = new List<Transform>();
            Right = new List<Transform>();
        }

        public PageCardsTransforms Invert() {
            return new PageCardsTransforms(Right, Left);
        }
    }

    /// <summary>
    /// RootTransform, CardsTransforms and Cards stay null until Init runs.
    /// </summary>
    public class Page {
        public Animator               RootAnimator;
        public Transform              BoneTransform;
        public Transform              RootTransform;
        public PageIndeces            Indeces;
        public PageCardsTransforms    CardsTransforms;
        public PageCards              Cards;

        public Page(PageIndeces indeces) {
            Indeces = indeces;
        }
        public Page(int leftIndex, int rightIndex) {
            Indeces = new PageIndeces(leftIndex, rightIndex);
        }
        public void Next() {
            Indeces.Next();
        }
        public void Previous() {
            Indeces.Previous();
        }
    }

    [System.Serializable]
    public class Settings {
        public AudioClip PageFlipAudio;
    }

    public AlbumUI        albumUI;

    /// <summary>
    /// List order is display order: positions 1 and 2 are the leaves the arrows and flip triggers
    /// act on, while 0 and 3 are the outer leaves refilled as the ring turns.
    /// </summary>
    private readonly List<Page>   _pages                       = new List<Page>();
    private Collection            _collection;
    private Image                 _leftArrow;
    private Image                 _rightArrow;
    private AudioSource           _audioSource;
    private AudioClip             _pageFlipSound;
    private FilterManager         filterManager;
    private SceneStateManager.CloseButtonClickedSignal closeButtonClicked;

    /// <summary>
    /// The four pages exist before injection so Construct can assign into slots 0 to 3; these
    /// starting indices are the same ones Refresh restores.
    /// </summary>
    public Album() {
        _pages.Add(new Page(-3, -2));
        _pages.Add(new Page(-1, 0));
        _pages.Add(new Page(1, 2));
        _pages.Add(new Page(3, 4));
    }

    [Inject]
    public void Construct(Collection collection, 
        [Inject(Id = "leftArrow")]   Image leftArrow,
        [Inject(Id = "rightArrow")]  Image rightArrow,
        [Inject(Id = "page0Anim")]   Animator page0Anim,
        [Inject(Id = "page1Anim")]   Animator page1Anim,
        [Inject(Id = "page2Anim")]   Animator page2Anim,
        [Inject(Id = "page3Anim")]   Animator page3Anim,
        [Inject(Id = "page0")]       Transform page0,
        [Inject(Id = "page1")]       Transform page1,
        [Inject(Id = "page2")]       Transform page2,
        [Inject(Id = "page3")]       Transform page3,
        Settings _settings,
        FilterManager filterManager,
        SceneStateManager.CloseButtonClickedSignal closeButtonClicked
        ) {
        
        _pages[0].RootAnimator  = page0Anim;
        _pages[1].RootAnimator  = page1Anim;
        _pages[2].RootAnimator  = page2Anim;
        _pages[3].RootAnimator  = page3Anim;
        _pages[0].BoneTransform = page0;
        _pages[1].BoneTransform = page1;
        _pages[2].BoneTransform = page2;
        _pages[3].BoneTransform = page3;
        _collection             = collection;
        _leftArrow              = leftArrow;
        _rightArrow             = rightArrow;
        _audioSource            = GetComponent<AudioSource>();
        _pageFlipSound          = _settings.PageFlipAudio;
        this.filterManager = filterManager;
        this.closeButtonClicked = closeButtonClicked;
    }

    void Awake() {
        CheckReferences();
    }

    public void Init() {
        foreach (Page page in _pages) {
            page.RootTransform       = page.RootAnimator.transform;
            // GetComponentsInChildren includes the searched transform itself, so Skip(1) drops it,
            // and children named "Sleeve" are not slots. Bone child 0 holds the left-side slots
            // and child 1 the right-side ones.
            page.CardsTransforms     = new PageCardsTransforms(
                new List<Transform>(page.BoneTransform.GetChild(0).GetChild(0).GetComponentsInChildren<Transform>().Skip(1).Where(trans => trans.gameObject.name != "Sleeve").ToList()), 
                new List<Transform>(page.BoneTransform.GetChild(1).GetChild(0).GetComponentsInChildren<Transform>().Skip(1).Where(trans => trans.gameObject.name != "Sleeve").ToList())
            );

            page.Cards = GetCardsFromCollection(page);
            PositionCardsToAlbum(page);
        }
    }

    public void Refresh() {
        ReturnCardsToCollection(_pages[0]);
        ReturnCardsToCollection(_pages[1]);
        ReturnCardsToCollection(_pages[2]);
        ReturnCardsToCollection(_pages[3]);

        // Indices go back to the starting window, but the Page objects keep their current list
        // order and positions.
        _pages[0].Indeces = new PageIndeces(-3, -2);
        _pages[1].Indeces = new PageIndeces(-1, 0);
        _pages[2].Indeces = new PageIndeces(1, 2);
        _pages[3].Indeces = new PageIndeces(3, 4);

        foreach (var page in _pages) {
            page.Cards               = GetCardsFromCollection(page);
            PositionCardsToAlbum(page);
        }
        SetUiArrows();
    } 

    PageCards GetCardsFromCollection(Page page) {
        return _collection.GetCardsForPage(page.Indeces);
    }

    void PositionCardsToAlbum(Page page) {
        // The i-th card goes into the i-th slot, so a side needs at least as many slots as cards
        // returned for it, or the list indexer throws ArgumentOutOfRangeException.
        int i = 0;
        foreach (var card in page.Cards.Left) {
            card.SetParent(page.CardsTransforms.Left[i]);
            i++;
        }

        i = 0;
        foreach (var card in page.Cards.Right) {
            card.SetParent(page.CardsTransforms.Right[i]);
            i++;
        }
    }

    void ReturnCardsToCollection(Page page) {
        _collection.ReturnCards(page.Cards);
    }

    public void SetUiArrows() {
        // At start _pages[1] is (-1,0), so the left arrow is hidden; after one NextPage it is
        // (1,2) and shows. The right arrow hides once _pages[2].Left reaches NumberOfPages - 1,
        // e.g. 9 with 10 pages.
        _leftArrow.enabled  = _pages[1].Indeces.Right > 0;
        _rightArrow.enabled = _pages[2].Indeces.Left < _collection.NumberOfPages - 1;
    }

    public void DisableUiArrows() {
        _leftArrow.enabled  = false;
        _rightArrow.enabled = false;
    }

    /// <summary>
    /// Example: [A(-3,-2), B(-1,0), C(1,2), D(3,4)] becomes [B, C, D, A(5,6)].
    /// </summary>
    void CycleLeft() {
        Page aux = _pages[0];
        _pages[0] = _pages[1];
        _pages[1] = _pages[2];
        _pages[2] = _pages[3];
        _pages[3] = aux;
        _pages[3].Next();
    }

    /// <summary>
    /// Mirror of CycleLeft: [A, B, C, D(3,4)] becomes [D(-5,-4), A, B, C].
    /// </summary>
    void CycleRight() {
        Page aux = _pages[3];
        _pages[3] = _pages[2];
        _pages[2] = _pages[1];
        _pages[1] = _pages[0];
        _pages[0] = aux;
        _pages[0].Previous();
    }

    public void NextPage() {
        _audioSource.PlayOneShot(_pageFlipSound);
        // The trigger goes to _pages[2] before PrepareNext rotates the list; afterwards that same
        // leaf sits at index 1.
        _pages[2].RootAnimator.SetTrigger("FlipToLeftPage");
        PrepareNext();
        albumUI.FlipPage(Side.right);
        albumUI.PageNumberTextsActivate(true);
    }

    public void PreviousPage() {
        _audioSource.PlayOneShot(_pageFlipSound);
        _pages[1].RootAnimator.SetTrigger("FlipToRightPage");
        PreparePrevious();
        albumUI.FlipPage(Side.left);
        albumUI.PageNumberTextsActivate(true);
    }

    /// <summary>
    /// Order matters. Page 0's cards go back to the collection before the rotation, and the
    /// coroutine receives the Page objects, not list slots, so it keeps moving the same two leaves
    /// after they shift. After CycleLeft the new last page already has advanced indices, so the
    /// fetch gets its new cards.
    /// </summary>
    public void PrepareNext() {
        DisableUiArrows();
        ReturnCardsToCollection(_pages[0]);
        _pages[0].RootAnimator.SetTrigger("RotateToRightPage");
        StartCoroutine(LerpPositions(_pages[1], _pages[3]));
        CycleLeft();

        _pages[3].Cards = GetCardsFromCollection(_pages[3]);
        PositionCardsToAlbum(_pages[3]);
    }

    /// <summary>
    /// Mirror of PrepareNext: the last leaf's cards are returned, and after CycleRight the new
    /// first page carries indices lowered by eight.
    /// </summary>
    public void PreparePrevious() {
        DisableUiArrows();
        ReturnCardsToCollection(_pages[3]);
        _pages[3].RootAnimator.SetTrigger("RotateToLeftPage");
        StartCoroutine(LerpPositions(_pages[2], _pages[0]));

        CycleRight();

        _pages[0].Cards = GetCardsFromCollection(_pages[0]);
        PositionCardsToAlbum(_pages[0]);
    }

    private static readonly Vector3 LOW_POSITION = new Vector3(0.76f, -1.19f, 0.5f);
    private static readonly Vector3 HIGH_POSITION = new Vector3(0.76f, -1.19f, -0.7f);

    /// <summary>
    /// The loop ends as soon as either page gets within 0.05 of its target, then both snap exactly.
    /// Each frame covers 6 * deltaTime of the remaining distance; at 60 fps that is 0.1, so a page
    /// 1.2 away (the z gap between the two positions) needs about 31 frames. Arrows turned off in
    /// PrepareNext or PreparePrevious come back only at the end.
    /// </summary>
    IEnumerator LerpPositions(Page pageToLow, Page pageToHigh) {
        while (
            (Vector3.Distance(pageToLow.RootTransform.localPosition, LOW_POSITION)
                   > 0.05f) &&
            (Vector3.Distance(pageToHigh.RootTransform.localPosition, HIGH_POSITION) 
                  > 0.05f)
        )
        {
          pageToLow.RootTransform.localPosition = Vector3.Lerp(
                pageToLow.RootTransform.localPosition,
                LOW_POSITION, 
                6f * Time.deltaTime);
            
          pageToHigh.RootTransform.localPosition = Vector3.Lerp(
                pageToHigh.RootTransform.localPosition,
                HIGH_POSITION, 
                6f * Time.deltaTime);
          yield return null;
        }
        pageToLow.RootTransform.localPosition = LOW_POSITION;
        pageToHigh.RootTransform.localPosition = HIGH_POSITION;
        SetUiArrows();
    }

    /// <summary>
    /// Falls back to a child AlbumUI when none was assigned in the inspector.
    /// </summary>
    void CheckReferences() {
        if (albumUI == null) {
            albumUI = GetComponentInChildren<AlbumUI>();
        }
    }

    /// <summary>
    /// Resets the collection to its initial contents, updates filters, then fires the close signal;
    /// the album pages themselves are not refilled here.
    /// </summary>
    public void ClearCollectedCards() {
        _collection.ClearCollected();
        _collection.CreateInitialCollection();
        filterManager.UpdateFilters();
        closeButtonClicked.Fire();
    }
}
