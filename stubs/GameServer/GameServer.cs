// Stand-in for the game server: listens on 127.0.0.1 at the port its starter gives and answers the
// reserve, all-city and call-up requests from one player's state, held in memory and set by the
// starter.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using proto.new_message;

public class GameServer
{
    public const uint SecondsPerTroop = 3;

    public List<army_num_info> Reserve = new List<army_num_info>();
    public Dictionary<int, AllCity_army_Info> Cities = new Dictionary<int, AllCity_army_Info>();
    public Dictionary<int, uint> CallupCaps = new Dictionary<int, uint>();
    public Dictionary<int, List<army_num_info>> Calluping = new Dictionary<int, List<army_num_info>>();

    private TcpListener m_Listener;

    public GameServer(int port)
    {
        m_Listener = new TcpListener(IPAddress.Loopback, port);
        m_Listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
    }

    private void Accept()
    {
        while (true)
        {
            TcpClient client = m_Listener.AcceptTcpClient();
            new Thread(() => Serve(client.GetStream())) { IsBackground = true }.Start();
        }
    }

    private void Serve(NetworkStream stream)
    {
        BinaryReader reader = new BinaryReader(stream);
        BinaryWriter writer = new BinaryWriter(stream);
        try
        {
            while (true)
            {
                EType type = (EType)reader.ReadInt32();
                byte[] body = reader.ReadBytes(reader.ReadInt32());
                byte[] reply;
                lock (this)
                {
                    reply = Answer(type, body);
                }
                writer.Write((int)type);
                writer.Write(reply.Length);
                writer.Write(reply);
                writer.Flush();
            }
        }
        catch (IOException)
        {
        }
    }

    private byte[] Answer(EType type, byte[] body)
    {
        if (type == EType.EMSG_C2S_GET_RESERVESERVICE_REQUEST)
        {
            s2c_get_ReserveService_response res = new s2c_get_ReserveService_response();
            res.reserveservice_list.AddRange(Reserve);
            res.callupmaxvalue_group.AddRange(CallupCaps.Select(cap => new callupmaxvalue_info { city_id = cap.Key, maxvalue = cap.Value }));
            foreach (var callup in Calluping)
            {
                AllCity_army_Info info = new AllCity_army_Info { city_id = callup.Key };
                info.army_InfoGroup.AddRange(callup.Value);
                res.calluping_group.Add(info);
            }
            return Serialize.GetProtocolBuffer(res);
        }
        if (type == EType.EMSG_C2S_AllCity_army_request)
        {
            s2c_get_AllCity_army_trap_data_response res = new s2c_get_AllCity_army_trap_data_response();
            res.army_list.AddRange(Cities.Values);
            return Serialize.GetProtocolBuffer(res);
        }
        return Serialize.GetProtocolBuffer(Callup(Serialize.Gamelogic_Deserialize<c2s_callup_request>(body)));
    }

    /// <summary>
    /// Error 1: the city has no cap or the asked total passes it. Error 2: the reserve lacks some
    /// asked troops. Else the troops move from the reserve to the city's call-up.
    /// </summary>
    private s2c_callup_response Callup(c2s_callup_request req)
    {
        s2c_callup_response res = new s2c_callup_response { city_id = req.city_id };
        int asked = req.reserveservice_list.Sum(item => item.all_count);
        if (!CallupCaps.ContainsKey(req.city_id) || asked > CallupCaps[req.city_id])
        {
            res.error_id = 1;
            return res;
        }
        if (req.reserveservice_list.Any(item => Reserve.Where(troop => troop.config_id == item.config_id).Sum(troop => troop.all_count) < item.all_count))
        {
            res.error_id = 2;
            return res;
        }
        if (!Calluping.ContainsKey(req.city_id))
        {
            Calluping[req.city_id] = new List<army_num_info>();
        }
        foreach (army_num_info item in req.reserveservice_list)
        {
            Find(Reserve, item.config_id).all_count -= item.all_count;
            Find(Calluping[req.city_id], item.config_id).all_count += item.all_count;
        }
        res.total_time = res.left_time = (uint)asked * SecondsPerTroop;
        res.calluping_group.AddRange(Calluping[req.city_id]);
        res.reserveservice_list.AddRange(Reserve);
        return res;
    }

    /// <summary>The entry of that troop type, added with no troops when the list has none.</summary>
    private static army_num_info Find(List<army_num_info> list, int configId)
    {
        army_num_info entry = list.FirstOrDefault(item => item.config_id == configId);
        if (entry == null)
        {
            entry = new army_num_info { config_id = configId };
            list.Add(entry);
        }
        return entry;
    }
}
