/*
 * An empty singleton component that declares no members of its own.
 */
using UnityEngine;

public class ClientMGR: SingletoneMonobehaviour<ClientMGR>
{

}
