/*
 * Turns off this object's BoxCollider2D while the linked CharacterSocket is occupied and turns it
 * back on when the socket empties.
 */
using UnityEngine;

namespace Zalmera
{
    public class BlockChairs : MonoBehaviour
    {
        public CharacterSocket Socket;
        // Use this for initialization
        void Start()
        {
            // Start first matches the socket's current state, passing its first child when
            // occupied, and then follows later changes through the socket's events.
            if (Socket.Occupied)
            {
                BlockChairMovement(Socket.transform.GetChild(0));
            }
            else
            {
                UnBlockChairMovement(null);
            }
            Socket.SocketTriggered += BlockChairMovement;
            Socket.SocketCharRemoved += UnBlockChairMovement;
        }
        void OnDestroy()
        {
            Socket.SocketTriggered -= BlockChairMovement;
            Socket.SocketCharRemoved -= UnBlockChairMovement;
        }
        void BlockChairMovement(Transform obj)
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
        void UnBlockChairMovement(Transform obj)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }

    }
}
