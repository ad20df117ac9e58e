/*
 * A component whose four int methods each return 1 and whose constructor and Start run no code.
 */
using UnityEngine;

public class ServerControl : MonoBehaviour
{

    public ServerControl() {

    }

    void Start()
    {

    }

    public int makeXml() {

        return 1;
    }

    public int makeJson()
    {

        return 1;
    }

    public int encode()
    {
        return 1;
    }

    public int decode()
    {
        return 1;
    }
}
