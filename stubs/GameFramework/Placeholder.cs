namespace GameFramework { }
