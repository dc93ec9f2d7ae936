// Stand-in for the FastBloom image effect (outside code that is not here): nothing renders, so it is only a
// behaviour that can be switched on.
public class FastBloom : UnityEngine.MonoBehaviour
{
}
