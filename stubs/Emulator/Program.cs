// Stand-in for the phone's start: hands the app to PhoneHost with standard input and output.
WindowsPhone.PhoneHost.Run(new WP7Weather.App(), System.Console.In, System.Console.Out);
