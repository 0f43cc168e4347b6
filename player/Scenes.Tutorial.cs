// The guided run's wiring: the tutorial map the scene holds under map0 (a flat road and the event boxes
// whose names Tutorial_Control.Set_ChaneEvnet takes), the popup and its touch area, the fading hint and the closing
// message with its two buttons.
using UnityEngine;

namespace GamePlayer
{
    public static partial class Scenes
    {
        /// <summary>The event boxes on map0, in the order the runner meets them, with their places. The map offsets that
        /// TutorialRate picks (-45, -56, -68) bring the runner back to TUTORIAL_13, TUTORIAL_14_2 and TUTORIAL_16. After a
        /// jump or a warp the next box stands past the landing. TUTORIAL_20_1 stands three times: each adds fever until the
        /// full gauge moves the run on to TUTORIAL_21.</summary>
        static readonly (string name, float x)[] tutorialEvents =
        {
            ("TUTORIAL_1", 8.5f), ("TUTORIAL_2", 10), ("TUTORIAL_3", 19), ("TUTORIAL_3_2", 20.5f), ("TUTORIAL_4", 22), ("TUTORIAL_5", 25),
            ("TUTORIAL_5_2", 28), ("TUTORIAL_6", 29.5f), ("TUTORIAL_7", 31), ("TUTORIAL_8", 32.5f), ("TUTORIAL_9", 34), ("TUTORIAL_10", 43),
            ("TUTORIAL_11", 44), ("TUTORIAL_12", 44.5f), ("TUTORIAL_13", 54), ("TUTORIAL_14", 61), ("TUTORIAL_14_2", 63),
            ("TUTORIAL_15", 65), ("TUTORIAL_16", 78), ("TUTORIAL_17", 80), ("TUTORIAL_18", 88), ("TUTORIAL_19", 90),
            ("TUTORIAL_20", 92), ("TUTORIAL_20_1", 95), ("TUTORIAL_20_1", 96), ("TUTORIAL_20_1", 97), ("TUTORIAL_23", 112),
            ("TUTORIAL_23_1", 114), ("TUTORIAL_24", 120), ("TUTORIAL_24_1", 124),
        };
        const float TutorialMapEnd = 130f;

        static partial void TutorialObjects()
        {
            GameObject control = GameObject.Find("Tutorial_Control");
            var tutorial = control.GetComponent<Tutorial_Control>();
            var board = GameObject.Find("Board_Control").GetComponent<Board_Control>();
            GameObject ui = GameObject.Find("UI Root");

            // map0: road pieces as long as the map pieces' roads, on the front lane and on the back lane (z 5) that a warp
            // moves the runner to, and the event boxes, tall enough to meet a jump and deep enough to span both lanes.
            tutorial.map0 = Root("map0");
            for (float x = -4f; x < TutorialMapEnd; x += 6.6f)
            {
                MapPiece(tutorial.map0, board.create_road, "road", new Vector3(x, -0.55f, 0), new Vector3(6.6f, 0.5f, 1));
                MapPiece(tutorial.map0, board.create_road, "road", new Vector3(x, -0.1f, 5), new Vector3(6.6f, 0.5f, 1));
            }
            foreach (var e in tutorialEvents)
                MapPiece(tutorial.map0, board.create_event, e.name, new Vector3(e.x, 0, 2.5f), new Vector3(0.2f, 10f, 12));

            // The warp button's collider, which the guided run turns on and off.
            GameObject.Find("05_warp_gauge").AddComponent<BoxCollider>();

            // The hint that fades in and out, then tells Tutorial_Control to run on.
            GameObject hint = Child(ui, "alphatuto", typeof(TweenAlpha));
            Child(hint, "alphatuto_label", typeof(UILabel));
            tutorial.alphatuto = hint.GetComponent<TweenAlpha>();
            tutorial.alphatuto.eventReceiver = control;
            tutorial.alphatuto.callWhenFinished = "HideAlphaTuto";
            hint.SetActive(false);

            // The closing message: run the tutorial again, or go to the main menu.
            tutorial.TutoMessage = Panel(ui, "TutoMessage");
            Button(tutorial.TutoMessage, "btn_again", "TutoAgain", control);
            Button(tutorial.TutoMessage, "btn_menu", "ReturnMenu_Main", control);
            tutorial.TutoMessage.SetActive(false);
        }

        static void MapPiece(GameObject map, GameObject prefab, string name, Vector3 position, Vector3 scale)
        {
            GameObject piece = (GameObject)Object.Instantiate(prefab);
            piece.name = name;
            piece.transform.SetParent(map.transform, false);
            piece.transform.localPosition = position;
            piece.transform.localScale = scale;
        }
    }
}
