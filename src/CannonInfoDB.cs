/*
 * Parses a text asset into cannon records keyed by id, plus a map from default slot names to
 * cannon ids. Each record has seven lines: the id, the cannon mesh with an optional material, the
 * cannonball mesh with an optional material, space-separated flags, three slash-separated special
 * chances, a distance value, and a closing '---'. A record whose last line differs is logged and
 * left out of items.
 */
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;

public class CannonInfoDb {
	public readonly Dictionary<string, CannonInfo> items = new Dictionary<string, CannonInfo>();
	public readonly Dictionary<string, string> defaultCannons = new Dictionary<string, string>();
	
	public CannonInfoDb(TextAsset text) {
		StringReader reader = new StringReader(text.text);
		// The loop ends only when a read returns null at the start of a record.
		while (true) {
			string line;
			line = reader.ReadLine();
			if (line == null) {
				break;
			}
			CannonInfo info = new CannonInfo();
			
			// read id
			info.id = line;
			
			// read cannon model/mesh
			line = reader.ReadLine();
			string[] tokens = line.Split(' ');
			info.cannonMesh = tokens[0];
			if (tokens.Length == 2) {
				info.cannonMaterial = tokens[1];
			}
			
			// read cannonball mesh/mat
			line = reader.ReadLine();
			tokens = line.Split(' ');
			info.cannonballMesh = tokens[0];
			if (tokens.Length == 2) {
				info.cannonballMaterial = tokens[1];
			}
			
			// read misc properties
			line = reader.ReadLine();
			tokens = line.Split(' ');
			info.showHudCrosshair = false;
			foreach (string prop in tokens) {
				if (prop == "show_crosshair") {
					info.showHudCrosshair = true;
				}
				// A token default_X maps key X to this cannon's id. Add throws if X has already
				// been claimed.
				if (prop.StartsWith("default_")) {
					defaultCannons.Add(prop.Substring("default_".Length), info.id);
				}
				if (prop.StartsWith("upgradedOnHitParticle:")) {
					info.upgradedOnHitParticle = prop.Substring("upgradedOnHitParticle:".Length);
				}
				if (prop.StartsWith("upgradedCannonballMesh:")) {
					info.upgradedCannonballMesh = prop.Substring("upgradedCannonballMesh:".Length);
				}
				if (prop.StartsWith("upgradedCannonballMaterial:")) {
					info.upgradedCannonballMaterial = prop.Substring("upgradedCannonballMaterial:".Length);
				}
				if (prop.StartsWith("upgradedTrail:")) {
					info.upgradedTrail = prop.Substring("upgradedTrail:".Length);
				}
			}
			
			// read special chance
			line = reader.ReadLine();
			tokens = line.Split('/');
			// Only the first three tokens are read, so '10/20/30' gives levels 0 to 2 the values
			// 10, 20 and 30.
			for (int i = 0; i < 3; ++i) {
				info.specialChanceByLevel[i] = Int32.Parse(tokens[i]);
			}
			
			// read distance cannon flag
			line = reader.ReadLine();
			// The data file writes a point as decimal separator, whatever the device's culture.
			info.distanceCannon = Single.Parse(line, System.Globalization.CultureInfo.InvariantCulture);
			
			// end
			line = reader.ReadLine();
			if (line != "---") {
				Debug.LogError("Malformed cannon db entry: " + info.id);
				continue;
			}
			
			// add to dict
			items.Add(info.id, info);
		}
	}
}
