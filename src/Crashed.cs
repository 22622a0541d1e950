	public delegate void Crashed();
