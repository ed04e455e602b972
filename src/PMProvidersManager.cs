using System.Collections.Generic;

public class PMProvidersManager : Dictionary<string, IProvider> {
}
