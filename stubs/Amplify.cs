// Stand-in for the Amplify Color and Amplify Bloom renderer effects: with no renderer, they are
// plain components whose enabled flag is all the game touches.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour { }

namespace AmplifyBloom
{
    public class AmplifyBloomEffect : MonoBehaviour { }
}
