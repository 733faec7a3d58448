using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The client's connection to the server. Requests go through requestManager; each is sent under
/// its requestID and the server's reply comes back under the same id.
/// </summary>
public class MyNetworkClientManager : MonoBehaviour
{
    public static MyNetworkClientManager instance = null;

    public string ipAddress;
    public string portAddress;

    /// <summary>
    /// Set by the ping request: true once the server answered it.
    /// </summary>
    public bool connectionTestOk = false;

    public RequestManager requestManager;

    private NetworkClient client;
    private List<MyNetworkClientRequest> pendingRequests = new List<MyNetworkClientRequest>();

    private void Awake()
    {
        instance = this;
        requestManager = new RequestManager();
    }

    public void SetAddressIP(string ip)
    {
        if (ip != ipAddress) Disconnect();
        ipAddress = ip;
    }

    public void SetAddressPort(string port)
    {
        if (port != portAddress) Disconnect();
        portAddress = port;
    }

    /// <summary>
    /// Sends the request, connecting first when there is no connection. A failed or dropped
    /// connection hands every pending request to its HandleError.
    /// </summary>
    private void Send(MyNetworkClientRequest request)
    {
        pendingRequests.Add(request);

        if (client == null)
        {
            int port;
            if (!int.TryParse(portAddress, out port))
            {
                OnConnectionLost(null);
                return;
            }

            // Notices from a client already dropped are ignored.
            NetworkClient newClient = new NetworkClient();
            NetworkMessageDelegate onLost = netMsg => { if (client == newClient) OnConnectionLost(netMsg); };
            for (short id = 1; id <= 5; id++) newClient.RegisterHandler(id, OnResponse);
            newClient.RegisterHandler(MsgType.Connect, netMsg => { if (client == newClient) OnConnected(netMsg); });
            newClient.RegisterHandler(MsgType.Disconnect, onLost);
            newClient.RegisterHandler(MsgType.Error, onLost);
            client = newClient;
            client.Connect(ipAddress, port);
        }
        else if (client.isConnected)
        {
            SendRequest(request);
        }
    }

    private void SendRequest(MyNetworkClientRequest request)
    {
        client.Send((short)request.requestID, new NetworkSystem.StringMessage(request.GetRequest()));
    }

    private void OnConnected(NetworkMessage netMsg)
    {
        foreach (MyNetworkClientRequest request in pendingRequests.ToArray()) SendRequest(request);
    }

    private void OnResponse(NetworkMessage netMsg)
    {
        MyNetworkClientRequest request = pendingRequests.Find(r => r.requestID == netMsg.msgType);
        if (request == null) return;

        pendingRequests.Remove(request);
        request.ElaborateResponse(netMsg);
    }

    private void OnConnectionLost(NetworkMessage netMsg)
    {
        client = null;
        MyNetworkClientRequest[] failed = pendingRequests.ToArray();
        pendingRequests.Clear();
        foreach (MyNetworkClientRequest request in failed) request.HandleError();
    }

    private void Disconnect()
    {
        if (client == null) return;

        client.Disconnect();
        OnConnectionLost(null);
    }

    public class RequestManager
    {
        /// <summary>
        /// Starts the request; in demo its DemoSolver answers it, otherwise it goes to the server.
        /// </summary>
        public void StartRequest(MyNetworkClientRequest request)
        {
            request.StartRequest();

            if (MySystemManager.IS_DEMO)
            {
                request.DemoSolver();
            }
            else
            {
                instance.Send(request);
            }
        }
    }
}
