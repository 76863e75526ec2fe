/*
 * A virtual thumbstick that also reads W/A/S/D keys. A drag shows the contour and circle images at
 * the pointer, moves the circle within the contour's radius, and stores the offset in a unit disc
 * as drag. Ending the drag hides the images and sets drag to zero. Each frame, Update builds input
 * from drag plus the held keys. A disconnect reported by Boot.NetGame runs the same reset as
 * ending a drag, once SetDependencies has subscribed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Battle_Royale
{

	//-----------------------------------------------------------------
	public class UIStick : BaseUI, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
        public System.EventHandler StickChanged;
        [SerializeField] private Image contour;
        [SerializeField] private Image circle;
		private RectTransform rectTransform;

		private float radius;

		private Vector3 start;
		private Vector3 pos;
		private Vector3 vec;
		private Vector3 dir;
		private float len;
		/// <summary>
		/// Share of the radius the pointer has moved, clamped to 0..1. OnEndDrag does not reset it,
		/// so after a drag it keeps the last value.
		/// </summary>
		private float val;

		private Vector3 tar;
		private Vector3 set;

		private Vector2 drag;
		/// <summary>
		/// The drag vector plus ±1 per held key, so it is not normalized. Each axis can reach ±2;
		/// for example, drag (0.6, 0.8) with W held gives (0.6, 1.8). W and S held together cancel
		/// out.
		/// </summary>
		private Vector2 input;

		public Vector2 Input
		{
			get { return input; }
		}

		public float Val
		{
			get { return val; }
		}


		//---------------------------------------------------------------

		protected override void OnSpawn()
		{
			// Cached so Utils.GetDragWorldPos can turn pointer positions into this stick's space.
			rectTransform = transform as RectTransform;
			contour.gameObject.SetActive(false);
			circle.gameObject.SetActive(false);
		}


        //---------------------------------------------------------------
        public void OnBeginDrag(PointerEventData eventData)
		{
			contour.gameObject.SetActive(true);
			circle.gameObject.SetActive(true);

			start = Utils.GetDragWorldPos(rectTransform, eventData);

			contour.transform.position = start;
			circle.transform.position = start;

			// The radius is half the contour's rect width, read again at each drag start so size
			// changes take effect.
			radius = (contour.transform as RectTransform).rect.width / 2;

			// Clears any earlier drag so a new touch starts from centre before the first OnDrag
			// arrives.
			drag = Vector2.zero;
            input = drag;
		}


		//---------------------------------------------------------------
		public void OnDrag(PointerEventData eventData)
		{
			pos = Utils.GetDragWorldPos(rectTransform, eventData);
			vec = (pos - start);
			dir = vec.normalized;
			len = vec.magnitude;
			// Example: with radius 50, a pointer 100 units right gives len 100 and val 1, so the
			// circle stops 50 units right of start. At 25 units, val is 0.5. At zero length,
			// normalized gives a zero vector, so tar is zero.
			val = Mathf.Clamp01(len / radius);

			// tar lies in the unit disc: the direction scaled by the clamped fraction.
			tar = dir * val;
			set = start + tar * radius;

            // The z component is dropped; only the screen-plane offset reaches input.
            drag = new Vector2(tar.x, tar.y);

			circle.transform.position = set;

            input = drag;
        }


		//---------------------------------------------------------------
		public void OnEndDrag(PointerEventData eventData)
		{
			contour.gameObject.SetActive(false);
			circle.gameObject.SetActive(false);

			drag = Vector2.zero;
			input = drag;
		}

        public void Update()
        {
            // Input is rebuilt from drag every frame, so key offsets never build up across frames.
            input = drag;
            if (UnityEngine.Input.GetKey(KeyCode.W))
            {
                input = new Vector2(input.x, input.y + 1);
            }
            if (UnityEngine.Input.GetKey(KeyCode.S))
            {
                input = new Vector2(input.x, input.y - 1);
            }
            if (UnityEngine.Input.GetKey(KeyCode.A))
            {
                input = new Vector2(input.x - 1, input.y);
            }
            if (UnityEngine.Input.GetKey(KeyCode.D))
            {
                input = new Vector2(input.x + 1, input.y);
            }

            // Raised every frame while a handler is attached, even if input did not change;
            // handlers read Input or Val.
            if(StickChanged != null)
            {
                StickChanged(this, System.EventArgs.Empty);
            }
        }

        private void OnDisconnected(object sender, System.EventArgs e)
        {
            // OnEndDrag does not read its eventData, so passing null is fine here.
            OnEndDrag(null);
        }

        public void SetDependencies(NetGame netGame)
        {
            // Subscribes through Boot.NetGame, not the netGame argument; OnDestroy unsubscribes.
            // Calling this twice resets twice per disconnect.
            Boot.NetGame.Disconnected += OnDisconnected;
        }

        private void OnDestroy()
        {
            Boot.NetGame.Disconnected -= OnDisconnected;
        }
    }
}
