using System.Net.NetworkInformation;
using System.Net.Sockets;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The server on the presenter's PC. It answers the five client requests, each under its
/// requestID, from MyServerDBManager and MyDataManager.
/// </summary>
public class MyNetworkServerManager : MonoBehaviour
{
    public static MyNetworkServerManager instance = null;

    /// <summary>
    /// This machine's address, shown to the presenter so that the clients can be set up.
    /// </summary>
    public string ipAddress;
    public string portAddress;

    private void Awake()
    {
        instance = this;
        ipAddress = GetLocalAddress();

        for (short id = 1; id <= 5; id++) NetworkServer.RegisterHandler(id, OnRequest);
    }

    public void StartServerCustom()
    {
        StartServerCustom(portAddress);
    }

    /// <summary>
    /// A port that is not a number from 1 to 65535 is refused with an alert, and the server stays
    /// as it was.
    /// </summary>
    public void StartServerCustom(string port)
    {
        int portNumber;
        if (!int.TryParse(port, out portNumber) || portNumber < 1 || portNumber > 65535)
        {
            MyMenuManager.instance.OpenAlert("Porta non valida: " + port);
            return;
        }

        NetworkServer.Shutdown();
        portAddress = portNumber.ToString();
        if (!NetworkServer.Listen(portNumber))
        {
            MyMenuManager.instance.OpenAlert("Impossibile avviare il server sulla porta " + portAddress);
        }
    }

    public void StopHostCustom()
    {
        NetworkServer.Shutdown();
    }

    public bool IsOnline()
    {
        return NetworkServer.active;
    }

    public int ConnectedClients()
    {
        return NetworkServer.connections.Count;
    }

    private void OnRequest(NetworkMessage netMsg)
    {
        MyNetworkMessage request = MyNetworkMessage.Deserialize(netMsg.ReadMessage<NetworkSystem.StringMessage>().value);
        MyNetworkMessage response = new MyNetworkMessage();
        MyServerDBManager db = MyServerDBManager.instance;

        switch (netMsg.msgType)
        {
            case 1: // ping
                response.message01 = "pong";
                break;
            case 2: // all questions
                response.message01 = MyDataManager.instance.jsonQuestionDataString;
                break;
            case 3: // survey (message01) with this device's (message02) answers, blank while closed
                if (db.surveyOpenForVotations)
                {
                    response.message01 = JsonConvert.SerializeObject(db.GetAllQuestionInSurvey(request.message01));
                    response.message02 = JsonConvert.SerializeObject(db.GetAnswerSurveyByUser(request.message01, request.message02));
                }
                break;
            case 4: // the question open to votes with this device's (message01) answer, blank when none
                MySurveyQuestion question = db.questionOpenToVotations;
                if (question != null)
                {
                    response.message01 = JsonConvert.SerializeObject(question);
                    MySurveyAnswer answer = db.GetAnswerByUser(question.SurveyID, question.QuestionID, request.message01);
                    if (answer != null) response.message02 = JsonConvert.SerializeObject(answer);
                }
                break;
            case 5: // answer
                MySurveyAnswer sent = JsonConvert.DeserializeObject<MySurveyAnswer>(request.message01);
                response.message01 = JsonConvert.SerializeObject(db.InsertUpdateAnswer(sent));
                break;
        }

        netMsg.conn.Send(netMsg.msgType, new NetworkSystem.StringMessage(response.Serialize()));
    }

    private static string GetLocalAddress()
    {
        foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
        {
            if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
            foreach (UnicastIPAddressInformation address in ni.GetIPProperties().UnicastAddresses)
            {
                if (address.Address.AddressFamily == AddressFamily.InterNetwork) return address.Address.ToString();
            }
        }

        return "127.0.0.1";
    }
}
