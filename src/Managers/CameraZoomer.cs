/*
 * Drives stepped camera zoom from two UI buttons, with an optional distance mode at the lowest
 * step. Normal zoom moves the panning camera by ZoomPositionOffset per step, keeping ZoomIndex
 * between 0 and ZoomNumber. When distance zoom is enabled and the index is 0, the down button is
 * rewired to hand control to a SwipeCamera that snaps between room positions. The up button is
 * then rewired to return. Each transition sets zooming, and Update fires OnStopZooming once after
 * the mover's smoothing time to re-enable the buttons.
 */
using Assets.Plugins.RichUnity.Cameras;
using Assets.Plugins.RichUnity.Utils;
using Assets.Scripts.Cameras;
using Assets.Scripts.Rooms;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Managers
{
    public class CameraZoomer : MonoBehaviour
    {
        public static CameraZoomer Instance;
        public int ZoomNumber;
        public int ZoomIndex;
        public Vector3 ZoomPositionOffset;
        public Button ZoomUpButton;
        public Button ZoomDownButton;

        private SmoothPanningCamera smoothPanningCamera;

        public bool DistanceZoomEnabled;

        private void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            smoothPanningCamera = Camera.main.GetComponent<SmoothPanningCamera>();
            smoothMover = Camera.main.GetComponent<SmoothMover>();

            // The delegates are stored once so the Set*Action methods install the same instances;
            // they must be assigned before those calls below.
            zoomUpAction = ZoomUp;
            zoomDownAction = ZoomDown;

            distanceZoomUpAction = DistanceZoomUp;
            distanceZoomDownAction = DistanceZoomDown;

            SetZoomUpAction();
            SetZoomDownAction();
            UpdateButtons();
        }

        private UnityAction zoomUpAction;
        private UnityAction zoomDownAction;

        private UnityAction distanceZoomUpAction;
        private UnityAction distanceZoomDownAction;

        public void SetZoomUpAction()
        {
            // RemoveAllListeners drops listeners added from code, so each button carries at most
            // one runtime action.
            ZoomUpButton.onClick.RemoveAllListeners();
            ZoomUpButton.onClick.AddListener(zoomUpAction);
        }

        public void SetZoomDownAction()
        {
            ZoomDownButton.onClick.RemoveAllListeners();
            ZoomDownButton.onClick.AddListener(zoomDownAction);
        }

        public void SetDistanceZoomUpAction()
        {
            ZoomUpButton.onClick.RemoveAllListeners();
            ZoomUpButton.onClick.AddListener(distanceZoomUpAction);
        }

        public void SetDistanceZoomDownAction()
        {
            ZoomDownButton.onClick.RemoveAllListeners();
            ZoomDownButton.onClick.AddListener(distanceZoomDownAction);
        }

        public float DistanceZoomSmoothTime;
        private float oldSmoothTime;
        public UnityEvent OnStopZooming = new UnityEvent();
        private GameStateManager.States oldState;

        public void DistanceZoomUp()
        {
            SetZoomUpAction();

            ZoomDownButton.interactable = true;

            SwipeCamera swipeCamera = Camera.main.GetComponent<SwipeCamera>();

            swipeCamera.enabled = false;

            
            Vector3 pos = oldPosition;
            // Returns to the height and depth saved before distance zoom but keeps the x of the
            // room being viewed.
            pos.x = swipeCamera.transform.position.x;

            OnStopZooming.AddListener(OnDistanceZoomedUp);
            ZoomUpButton.interactable = false;
            // Both buttons stay disabled until OnDistanceZoomedUp fires after the smoothing time.
            ZoomDownButton.interactable = false;
            smoothPanningCamera.enabled = true;
            smoothPanningCamera.MoveTo(pos);

            zooming = true;
        }

        public void DistanceZoomDown()
        {
            SetDistanceZoomUpAction();

            // Saved so DistanceZoomUp can return to this spot.
            oldPosition = smoothMover.TargetPosition;

            SwipeCamera swipeCamera = Camera.main.GetComponent<SwipeCamera>();

            smoothPanningCamera.enabled = false;

            swipeCamera.enabled = true;

            var roomsNumberL = Rooms.LeftRoomsNumber;
            var roomsNumberR = Rooms.RightRoomsNumber;
            float width = Rooms.BackWallWidth;

            // One position per left room, then the centre, then one per right room; with 2 left, 1
            // right and width 10 the x values are -20, -10, 0, 10, all at ZoomedYZ height and
            // depth.
            var positions = new Vector3[roomsNumberL + 1 + roomsNumberR];

            int j = 0;
            for (int i = 0; i < roomsNumberL; i++)
            {
                positions[j] = new Vector3(width * -(roomsNumberL - i), ZoomedYZ.x, ZoomedYZ.y);
                j++;
            }

            positions[j] = new Vector3(0, ZoomedYZ.x, ZoomedYZ.y);
            j++;
            
            for (int i = 0; i < roomsNumberR; i++)
            {
                positions[j] = new Vector3(width * (i + 1), ZoomedYZ.x, ZoomedYZ.y);
                j++;
            }

            swipeCamera.Positions = positions;

            swipeCamera.FindCurrentPositionIndex();
            swipeCamera.MoveToCurrentPosition();

            // The previous smoothing time and game state are kept so OnDistanceZoomedUp can
            // restore them.
            oldSmoothTime = smoothMover.SmoothTime;
            smoothMover.SmoothTime = DistanceZoomSmoothTime;
            OnStopZooming.AddListener(OnDistanceZoomedDown);

            var gsm = GameStateManager.Instance;
            oldState = gsm.State;
            gsm.State = GameStateManager.States.DistanceZoom;

            ZoomUpButton.interactable = false;
            ZoomDownButton.interactable = false;
            zooming = true;
        }

        public void OnDistanceZoomedUp()
        {
            smoothMover.SmoothTime = oldSmoothTime;

            ZoomUpButton.interactable = true;
            ZoomDownButton.interactable = true;

            GameStateManager.Instance.State = oldState;
        }

        public void OnDistanceZoomedDown()
        {
            ZoomUpButton.interactable = true;
            // In distance view only zooming back up is possible.
            ZoomDownButton.interactable = false;
        }

        public void EnableDistanceZoom()
        {
            DistanceZoomEnabled = true;
            UpdateButtons();
        }

        public void DisableDistanceZoom()
        {
            DistanceZoomEnabled = false;
            UpdateButtons();
        }

        private bool zooming;
        private float zoomingTime;
        private Vector3 oldPosition;

        private SmoothMover smoothMover;
        public Vector2 ZoomedYZ;

        public void Update()
        {
            if (zooming)
            {
                zoomingTime += Time.deltaTime;
                // Compares against the mover's current SmoothTime, which during both distance
                // transitions is DistanceZoomSmoothTime.
                if (zoomingTime >= smoothMover.SmoothTime)
                {
                    zooming = false;
                    zoomingTime = 0;

                    OnStopZooming.Invoke();
                    // Clearing after the invoke makes each callback added for a transition run
                    // only once.
                    OnStopZooming.RemoveAllListeners();
                }
            }
        }

        public void ZoomUp()
        {
            // Does nothing at the top step; each step shifts the camera by one offset.
            if (ZoomIndex < ZoomNumber)
            {
                smoothPanningCamera.MoveBy(ZoomPositionOffset);
                ZoomIndex++;
                UpdateButtons();
            }
        }

        public void ZoomDown()
        {
            if (ZoomIndex > 0)
            {
                smoothPanningCamera.MoveBy(-ZoomPositionOffset);
                ZoomIndex--;
                UpdateButtons();
            }
        }

        public void ResetZoom()
        {
            smoothPanningCamera.MoveBy(ResetZoomVector);
            ZoomIndex = 0;
            UpdateButtons();
        }

        public void SetZoom(int index)
        {
            // Moves relative to the current step: going from ZoomIndex 3 to index 1 moves by -3
            // offsets plus 1 offset, that is -2 offsets.
            Vector3 move = ResetZoomVector;

            for (int i = 0; i < index; i++)
            {
                move += ZoomPositionOffset;
            }

            smoothPanningCamera.MoveBy(move);
            ZoomIndex = index;
            UpdateButtons();
        }

        public Vector3 ResetZoomVector
        {
            get
            {
                // The move that undoes the current steps: ZoomIndex times -ZoomPositionOffset.
                Vector3 resetZoomVector = Vector3.zero;

                for (int i = 0; i < ZoomIndex; i++)
                {
                    resetZoomVector -= ZoomPositionOffset;
                }

                return resetZoomVector;
            }
        }

        public Rooms.Rooms Rooms;

        private void UpdateButtons()
        {
            // The top step disables zoom-up and reinstalls the normal zoom-down action; it is
            // checked first, so with ZoomNumber 0 this branch wins.
            if (ZoomIndex >= ZoomNumber)
            {
                ZoomUpButton.interactable = false;
                ZoomDownButton.interactable = true;
                SetZoomDownAction();
            }
            else if (ZoomIndex <= 0)
            {
                if (!DistanceZoomEnabled)
                {
                    ZoomUpButton.interactable = true;
                    ZoomDownButton.interactable = false;
                }
                else
                {
                    // At step 0 with distance zoom on, the down button is rewired to enter
                    // distance view instead of being disabled.
                    ZoomUpButton.interactable = true;
                    ZoomDownButton.interactable = true;
                    SetDistanceZoomDownAction();
                }
            }
            else
            {
                ZoomUpButton.interactable = true;
                ZoomDownButton.interactable = true;
                // Between steps the normal zoom-down action is reinstalled too, replacing a
                // distance action set at step 0.
                SetZoomDownAction();
            }
        }

    }
}
