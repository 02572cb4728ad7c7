/*
 * Wraps a string-to-string dictionary, or nothing, as an AMF payload by passing it to the generic
 * base.
 */
using System.Collections.Generic;
using System.Diagnostics;
using PrideRen;
using PrideRen.EventModel;
using PrideRen.LauncherService;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class AuthPayload : AmfPayload<string> {
	public AuthPayload(IDictionary<string,string> payload) : base(payload) {}
	public AuthPayload() : base() {}
}
