using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Root of a level's mission nodes: inits every node under it and starts the first. nowTarget is
/// the running node's object. SaveNodes/LoadNode write and rebuild the node layout, and which node
/// is first, in a level file.
/// </summary>
public class MissionHandle : MonoBehaviour {
	public GameObject nowTarget;
	public MissionNode firstNode;

	void Start () {
		foreach(MissionNode node in GetComponentsInChildren<MissionNode>(true))
			node.MissionInit();
		firstNode.MissionStart();
	}

	public string LevelPath () {
		return Path.Combine(Path.Combine(Application.persistentDataPath, "Levels"), name+".txt");
	}

	// One line per node: type|name|position|euler angles|next node names (comma separated), and
	// |first on the first node's line.
	public void SaveNodes () {
		StringBuilder sb = new StringBuilder();
		foreach(MissionNode node in GetComponentsInChildren<MissionNode>(true)){
			List<string> next = new List<string>();
			foreach(MissionNode n in node.nextNodes)
				next.Add(n.nodeName);
			sb.Append(node.GetType().Name).Append('|').Append(node.nodeName).Append('|')
				.Append(FormatVector(node.transform.position)).Append('|').Append(FormatVector(node.transform.eulerAngles)).Append('|')
				.Append(string.Join(",", next.ToArray())).Append(node==firstNode ? "|first" : "").Append('\n');
		}
		string path = LevelPath();
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, sb.ToString());
		Debug.Log("Saved mission nodes to "+path);
	}

	// Nodes already under the handle keep their object and references; missing ones are created.
	public void LoadNode () {
		string path = LevelPath();
		if(!File.Exists(path)){
			Debug.LogError("No level file "+path);
			return;
		}
		Dictionary<string, MissionNode> nodes = new Dictionary<string, MissionNode>();
		foreach(MissionNode node in GetComponentsInChildren<MissionNode>(true))
			nodes[node.nodeName] = node;
		List<string[]> lines = new List<string[]>();
		foreach(string line in File.ReadAllLines(path)){
			string[] f = line.Split('|');
			lines.Add(f);
			MissionNode node;
			if(!nodes.TryGetValue(f[1], out node)){
				GameObject go = new GameObject(f[1]);
				go.transform.SetParent(transform, false);
				node = (MissionNode)go.AddComponent(Type.GetType(f[0]));
				node.nodeName = f[1];
				nodes[f[1]] = node;
			}
			node.transform.position = ParseVector(f[2]);
			node.transform.eulerAngles = ParseVector(f[3]);
			if(f.Length>5)
				firstNode = node;
		}
		foreach(string[] f in lines){
			List<MissionNode> next = new List<MissionNode>();
			foreach(string n in f[4].Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries))
				next.Add(nodes[n]);
			nodes[f[1]].nextNodes = next.ToArray();
		}
	}

	static string FormatVector (Vector3 v) {
		return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.x, v.y, v.z);
	}

	static Vector3 ParseVector (string s) {
		string[] p = s.Split(',');
		return new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
	}
}
