/*
 * Rocks the object about Axis around its starting rotation in a sine wave and can fade its
 * material between two colours. Awake can randomise the swing amount, the start delay, the colours
 * and the axis. Motion runs only while a camera sees the renderer: becoming visible starts it,
 * after delayTime when RandomDelay is on, and becoming invisible stops it.
 */
namespace VELVADOR
{
    #region Using Directives

    using UnityEngine;

    #endregion

    public class RandomRotationMovement : MonoBehaviour {
        // Public instance vars
        public float Speed = 0.1f;
        public float ColorChangeSpeed = 0.1f;
        public float RotateAmount = 10.0f;
        public Color Color1 = new Color(1, 1, 1);
        public Color Color2 = new Color(1, 0, 0);
        public Vector3 Axis;

        public bool LerpBetweenTwoColors;
        public bool RandomRotateAmount;
        public bool RandomDelay;
        public bool RandomColors;
        public bool RandomAxis;

        // Private instance vars
        Transform thisTransform;
        Quaternion startRotation;
        Renderer thisRenderer;
        float delayTime;
        float rotateFactor;
        bool isEnabled;

        // Use this for initialization
        void Awake() {
            thisTransform = transform;
            startRotation = thisTransform.rotation;
            thisRenderer = renderer;

            if (RandomRotateAmount) {
                ChooseAndApplyRandomSeed();
                rotateFactor = Random.Range(0f, 5f);
                // Example: RotateAmount 10 with a factor of 2.5 gives a 25 degree swing.
                RotateAmount *= rotateFactor;
            }

            if (RandomDelay) {
                ChooseAndApplyRandomSeed();
                delayTime = Random.Range(0f, 5f);
            }

            if (RandomColors) {
                ChooseAndApplyRandomSeed();
                Color1 = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
                Color2 = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
            }

            if (RandomAxis) {
                ChooseAndApplyRandomSeed();
                Axis = Random.Range(1, 3) == 1 ? Vector3.right : Vector3.left;
            }
        }

        void DelayAction()
        {
            isEnabled = true;
        }

        // Update is called once per frame
        void Update() {
            if (!isEnabled) return;

            // The angle swings between plus and minus RotateAmount, one full cycle every 1/Speed
            // seconds: 10 seconds at Speed 0.1.
            thisTransform.rotation = Quaternion.AngleAxis(RotateAmount * Mathf.Sin(Time.time * Mathf.PI * 2 * Speed),Axis) * startRotation;
            if (LerpBetweenTwoColors)
            {
                // Reading material gives this renderer its own material instance, so other objects
                // that share the material keep their colour.
                thisRenderer.material.color = Color.Lerp(Color1,Color2, Mathf.PingPong(Time.time*ColorChangeSpeed,1.0f));
            }
        }

        void ChooseAndApplyRandomSeed()
        {
            // Reseeds the global generator from its own output, which also changes the sequence
            // for every other user of UnityEngine.Random.
            Random.seed = Random.Range(0, int.MaxValue);
        }

        void OnBecameVisible()
        {
            if (RandomDelay)
            {
                // Starts motion after the delay picked in Awake.
                Invoke("DelayAction", delayTime);
            }
            else
            {
                isEnabled = true;
            }

        }

        void OnBecameInvisible()
        {
            isEnabled = false;
        }
    }
}
