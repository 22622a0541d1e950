/*
 * Static helpers that read an XML response string with XmlTextReader in one forward pass. One
 * keeps the value of the last text node; the other tracks which known element was opened last and
 * routes the following text into the token or username outputs.
 */
using System.Xml;
using System.IO;

public class BackEndResponseParser {

	public BackEndResponseParser() {
	}

	// =========================================================
	// Para cualquier respuesta, devuelve el valor del último nodo de texto
	//
	public static string ParseFirstResponse(string response) {
		TextReader tr = new StringReader(response);
		XmlTextReader xmlreader = new XmlTextReader(tr);

		string lastText = string.Empty;

		// Each text node overwrites lastText, so "<a>x</a><b>y</b>" gives "y"; with no text node
		// the result is empty.
		while (xmlreader.Read()) {
			switch (xmlreader.NodeType) {
			case XmlNodeType.Element:
				break;
			case XmlNodeType.ProcessingInstruction:
				break;
			case XmlNodeType.Text:
				lastText = xmlreader.Value;
				break;
			}
		}
		xmlreader.Close();
		tr.Close();

		return lastText;
	}

	// =========================================================
	// Obtiene el token y el usuario de la respuesta
	//
	public static bool ParseGetTokenResponse(string responseCmd, out string token, out string username) {
		token = string.Empty;
		username = string.Empty;
		CmdTokenStatus status = CmdTokenStatus.None;

		TextReader tr = new StringReader(responseCmd);
		XmlTextReader xmlreader = new XmlTextReader(tr);

		while (xmlreader.Read()) {
			switch (xmlreader.NodeType) {
			case XmlNodeType.Element:
				string nName = xmlreader.Name;
				if (nName != null) {
					// The case labels are literals, so any name equal to one of them is in the
					// intern pool and IsInterned returns an equal string; other names may give
					// null, which matches no case.
					switch (string.IsInterned(nName)) {
						case "root":
							status = CmdTokenStatus.Root;
							break;
			
						case "token":
							status = CmdTokenStatus.Token;
							break;
			
						case "username":
							status = CmdTokenStatus.Username;
							break;
					}
				}
				break;
			case XmlNodeType.ProcessingInstruction:
				break;
			case XmlNodeType.Text:
				// Status holds the last known element opened, so an unlisted element nested after
				// <token> still sends its text to token, and a later text overwrites an earlier
				// one.
				switch (status) {
					case CmdTokenStatus.Token:
						token = xmlreader.Value;
						break;

					case CmdTokenStatus.Username:
						username = xmlreader.Value;
						break;
				}
				break;
			}
		}
		xmlreader.Close();
		tr.Close();

		// Always true; absent elements leave empty outputs.
		return true;
	}

	// ---------------------------------------------

	private enum CmdTokenStatus {
		None,
		Root,
		Token,
		Username
	}

}
