// The card prefab as the editor saved it: Card and its animator (clips that turn the card to its front or back face),
// the two mesh faces, and the two UI faces (CardUIFront, CardUIBack) with their canvases, texts and images.
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class CardPrefab
{
    static readonly Vector3 Front = new Vector3(0, 0, 180), Back = Vector3.zero;

    public static void Register()
    {
        var root = new GameObject("Card");
        Assets.Register("Card", root);
        var card = root.AddComponent<Card>();
        var animator = root.AddComponent<Animator>();
        animator.AddClip("FlipToBack", Turn("FlipToBack", Back));
        animator.AddClip("FlipToFront", Turn("FlipToFront", Front));
        animator.AddClip("RotateToFront", Turn("RotateToFront", Front));
        animator.AddClip("RotateToAlbum", Turn("RotateToAlbum", Front));
        card._frontMeshRenderer = Host.Make<MeshRenderer>("FrontMesh", root.transform);
        card._backMeshRenderer = Host.Make<MeshRenderer>("BackMesh", root.transform);

        var front = Face<CardUIFront>("Front", root.transform);
        front.backgroundFront = Host.Image("Background", front.canvas.transform);
        front.titlePanel = Host.Image("TitlePanel", front.canvas.transform);
        front.taskPanel = Host.Image("TaskPanel", front.canvas.transform);
        front.frontTxt = Host.Text("Text", front.canvas.transform);
        front.taskTxt = Host.Text("Tasks", front.canvas.transform);
        card.cardUIFront = Overlay(front);

        var back = Face<CardUIBack>("Back", root.transform);
        back.backgroundBack = Host.Image("Background", back.canvas.transform);
        back.illustrationFrame = Host.Image("Frame", back.canvas.transform);
        back.textPanel = Host.Image("TextPanel", back.canvas.transform);
        back.backTxt = Host.Text("Text", back.canvas.transform);
        card.cardUIBack = Overlay(back);
    }

    static AnimationClip Turn(string name, Vector3 end)
    {
        var clip = Host.Clip(name, 0.4f);
        clip.localEulerAngles = end;
        return clip;
    }

    static T Face<T>(string name, Transform card) where T : CardUI
    {
        var face = Host.Make<T>(name, card);
        face.canvas = Host.Make<Canvas>(name + "Canvas", face.transform);
        var c = face.canvas.transform;
        face.backgroundOutline = Host.Image("Outline", c);
        face.cardNumberPanel = Host.Image("NumberPanel", c);
        face.categoryPanel = Host.Image("CategoryPanel", c);
        face.illustrationImage = Host.Image("Illustration", c);
        face.cardNumberTxt = Host.Text("Number", c);
        face.titleTxt = Host.Text("Title", c);
        face.unitTxt = Host.Text("Unit", c);
        face.lessonTxt = Host.Text("Lesson", c);
        return face;
    }

    // The grey cover of a card not yet collected lies over everything else on the face.
    static T Overlay<T>(T face) where T : CardUI
    {
        face.inactive = Host.Image("Inactive", face.canvas.transform);
        return face;
    }
}
